/*
 * Wraps XNA's XACT audio so the game can play one background song and a table of short sound
 * effects. The constructor loads the engine, wave bank and sound bank from fixed content paths and
 * fetches the "Music" and "Default" categories. If any of these steps throws, soundEnabled becomes
 * false and every method after that does nothing, with SetGameSound returning -1. Effects are
 * registered once by name to get a slot index, and PlayGameSound takes that index. Update has to
 * be called every frame to drive the engine.
 */
using Microsoft.Xna.Framework.Audio;

namespace BelvoMex
{
    public class AudioHandler 
    {
        // AudioEngine for loading WaveBanks and SoundBanks:
        AudioEngine audioEngine;
        WaveBank waveBank;

        // Loaded SoundBanks:
        SoundBank soundBank;

        // Audio Categories:
        AudioCategory category_Music;
        AudioCategory category_Default;

        // Background XACT Song:
        Cue backsong;

        // Basic gameSound list for containing "permanent" XACT gameSounds.  Deletes nothing.
        Cue[] gameSound;

        /// <summary>
        /// Name of the cue last started by SetAndStartBackSong; SetOrResumeBackSong compares
        /// against it to choose between resuming and restarting.
        /// </summary>
        string backSongName;
        /// <summary>
        /// Parallel to gameSound: slot i holds the cue name used to build a fresh cue for slot i
        /// every time it is played.
        /// </summary>
        string[] gameSoundName;

        /// <summary>
        /// Capacity used by the parameterless ClearGameSounds (set to 50); maxGameSounds is the
        /// current table capacity and gameSounds is the count of filled slots, which is also the
        /// next free index.
        /// </summary>
        int defaultMaxGameSounds;
        int maxGameSounds;
        int gameSounds;

        public bool soundEnabled;

        public bool defaultDisabled;
        public bool musicDisabled;
        public float musicVolume;
        public float defaultVolume;

        public AudioHandler()
        {
            soundEnabled = true;

            try
            {
                audioEngine = new AudioEngine(@"Content\gameSounds.xgs");
                waveBank = new WaveBank(audioEngine, @"Content\waveBank.xwb");
                soundBank = new SoundBank(audioEngine, @"Content\soundBank.xsb");

                category_Music = audioEngine.GetCategory("Music");
                category_Default = audioEngine.GetCategory("Default");
            }
            catch
            {
                soundEnabled = false;
            }
            finally
            {
                // finally also runs after the catch, but the sound tables are allocated only when
                // loading succeeded, so with sound disabled gameSound stays null; every method
                // that touches it checks soundEnabled first.
                if (soundEnabled)
                {
                    defaultMaxGameSounds = 50;
                    ClearGameSounds();
                    gameSounds = 0;
                }

            }
        }

        public void Update(Microsoft.Xna.Framework.GameTime gameTime)
        {
            if (soundEnabled)
            {
                audioEngine.Update();
            }
        }

        /// <summary>
        /// The values are stored even when sound is disabled, so the user's levels stay readable
        /// from the public fields.
        /// </summary>
        public void SetVolumeToUserLevels(bool musicDisabled, bool defaultDisabled, float musicVolume, float defaultVolume)
        {
            this.musicDisabled = musicDisabled;
            this.defaultDisabled = defaultDisabled;
            this.musicVolume = musicVolume;
            this.defaultVolume = defaultVolume;

            if (soundEnabled)
            {
                // enforce enable/disable according to musicDisabled and defaultDisabled
                category_Music.SetVolume(musicDisabled ? 0 : musicVolume);
                category_Default.SetVolume(defaultDisabled ? 0 : defaultVolume);
            }
        }

        public void SetAndStartBackSong(string name)
        {
            if (soundEnabled)
            {
                // The old song is stopped before its cue reference is replaced, so two background
                // songs never overlap.
                if (backsong != null && backsong.IsPlaying)
                {
                    this.Silence();
                }
                backSongName = name;
                // GetCue hands out a new cue each call, so the song always starts from its
                // beginning.
                backsong = soundBank.GetCue(name);
                backsong.Play();
            }
        }

        public void SetOrResumeBackSong(string name)
        {
            if (soundEnabled)
            {
                // The same name resumes a paused cue; a stopped or finished one can't be played
                // again, so it is restarted from a fresh cue.
                if (backSongName == name)
                {
                    if (backsong.IsPaused)
                    {
                        backsong.Resume();
                    }
                    else if (!backsong.IsPlaying)
                    {
                        this.SetAndStartBackSong(name);
                    }
                }
                else
                {
                    this.SetAndStartBackSong(name);
                }
            }
        }

        public void Silence()
        {
            if (soundEnabled)
            {
                if (backsong != null && backsong.IsPlaying)
                {
                    backsong.Stop(AudioStopOptions.Immediate);
                }
            }
        }

        public void ClearGameSounds()
        {
            if (soundEnabled)
                this.ClearGameSounds(this.defaultMaxGameSounds);
        }

        /// <summary>
        /// Allocates new, empty tables of the given size and resets the count, so slot indices
        /// handed out earlier no longer refer to anything and names have to be registered again.
        /// </summary>
        public void ClearGameSounds(int maxGameSounds)
        {
            if (soundEnabled)
            {
                this.maxGameSounds = maxGameSounds;
                gameSound = new Cue[maxGameSounds];
                gameSoundName = new string[maxGameSounds];
                gameSounds = 0;
            }
        }

        /// <summary>
        /// Returns the slot index for name and adds it only if it is not already present:
        /// registering "a", "b", "a" returns 0, 1, 0. Returns -1 when the table is full or sound is
        /// disabled.
        /// </summary>
        public int SetGameSound(string name)
        {
            int existing = -1;
            if (soundEnabled)
            {
                // Only the filled slots are scanned; since a name is never added twice, at most
                // one slot can match.
                for (int i = 0; i < gameSounds; i++)
                {
                    if (name == gameSoundName[i])
                    {
                        existing = i;
                    }
                }
                if (existing == -1)
                {
                    if (gameSounds < maxGameSounds)
                    {
                        gameSoundName[gameSounds] = name;
                        gameSound[gameSounds] = soundBank.GetCue(gameSoundName[gameSounds]);
                        existing = gameSounds;
                        gameSounds++;
                    }
                }
            }
            return existing;
        }

        public void PlayGameSound(int cueNum)
        {
            if (soundEnabled)
            {
                // A -1 from a failed SetGameSound is skipped here without any sound.
                if (cueNum > -1)
                {
                    // A cue still playing is stopped, and the old cue is disposed, so each slot
                    // plays at most one instance at a time.
                    if (gameSound[cueNum].IsPlaying)
                    {
                        gameSound[cueNum].Stop(AudioStopOptions.Immediate);
                    }
                    gameSound[cueNum].Dispose();
                    gameSound[cueNum] = soundBank.GetCue(gameSoundName[cueNum]);
                    gameSound[cueNum].Play();
                }
            }
        }

    }
}
