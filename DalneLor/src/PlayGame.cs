/*
 * Runs a play session as a scene that creates one level component at a time and watches for it to
 * exit. When a level exits, its exit type decides what happens next: replay, reload from the save
 * slot, advance, or leave. The constructor picks the starting level number; Update calls loadLevel
 * when nothing is loaded and disposes each finished level before another is built. Shield, drone,
 * missed-gem and bomb state is copied out of a finished level into fields, written to the slot by
 * savePlayerGames and pushed into the next level by loadLevel. Numbers 1 to 3 are trial levels, 4
 * to 9 the main levels and 10 the boss.
 */
using System.Collections.Generic;
using BelvoMex;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Media;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework;

namespace DalneLor
{
    public sealed class PlayGame : Scene2D
    {
        //Before we can load the level, we need to hold onto these pieces of information
        //in case the player dies.  Once we can load the next level properly, we'll 
        //use this information to restore the character
        bool droneLeftVisible;
        bool droneRightVisible;
        bool shieldVisible;
        int shieldTexnum;
        float shieldHealth;
        bool missedSomeGems;
        bool hitByBomb;

        /// <summary>
        /// The active level component; it is replaced by loadLevel and disposed in Update once it
        /// has exited.
        /// </summary>
        public Scene2D level;
        /// <summary>
        /// The same object as level whenever that is a PlatformerLevel_IAIS, giving access to its
        /// exit type and carried-over state.
        /// </summary>
        public PlatformerLevel_IAIS levelp;
        /// <summary>
        /// False means the next Update builds a level from levelNum; setting it false is how Update
        /// asks for a reload.
        /// </summary>
        public bool levelLoaded;
        /// <summary>
        /// 1 to 10 select a level in loadLevel; any other value makes loadLevel exit the scene
        /// instead.
        /// </summary>
        public int levelNum;
        /// <summary>
        /// Index into the per-slot arrays of savablePlayerGames; a negative value stops
        /// savePlayerGames from writing anything.
        /// </summary>
        public int gameSlotNum;
        IAISGame IxDrake;
        public bool isPracticeLevel;

        public PlayGame(CalnoNorGame game, bool loadSavedGame, int gameSlotNum, int practiceLevelNum)
            : base(game, null)
        {
            IxDrake = (IAISGame)game;
            this.gameSlotNum = gameSlotNum;

            // Both data sets are loaded before Reset and the slot copy, so
            // setPlayerInfoFromLoadedGame reads freshly loaded values.
            IxDrake.loadPlayerGames();
            IxDrake.loadPlayerSettings();

            calnoNor.player[0].setActiveGamer();

            // Reset runs before the slot values are copied in, so it cannot wipe them.
            calnoNor.player[0].Reset();
            levelLoaded = false;
            // Priority is saved game first, then a practice level (practiceLevelNum >= 0), then
            // the trial start at 1, then the full game at 4.
            if (loadSavedGame)
            {
                setPlayerInfoFromLoadedGame();
            }
            else if (practiceLevelNum >= 0)
            {
                levelNum = practiceLevelNum;
                isPracticeLevel = true;
            }
            else if (Guide.IsTrialMode)
            {
                levelNum = 1;
            }
            else
            {
                levelNum = 4;
            }
        }

        public override sealed void Update(GameTime gameTime)
        {
            // Nothing is created or handled while the scene is still loading or is leaving.
            if (!stillLoading && !this.Exiting && !this.Exited)
            {
                if (!levelLoaded)
                {
                    loadLevel(); 
                }
                else if (level.Exited)
                {
                    // Cleared first so that, unless a branch below exits, the next Update loads
                    // whatever levelNum now holds.
                    levelLoaded = false;
                    Game.Components.Remove(level);
                    //see if we passed, failed the level, or what if we wanted to quit without saving
                    if (level is PlatformerLevel_IAIS)
                    {
                        levelp = (PlatformerLevel_IAIS)level;
                        if (levelp.levelExitType == LevelExitType.RestartLevel)
                        {
                            IxDrake.savePlayerSettings();
                            // Levels 1 and 4 are replayed from a fresh start simply by leaving
                            // levelNum unchanged.
                            if (levelNum == 1 || levelNum == 4)
                            {
                                //just go back into the first level (set the player back to start of level, everything else is reset upon entry
                                calnoNor.player[0].Reset();
                                levelLoaded = false;
                            }
                            else
                            {
                                //for all other levels, we died, so go back to last saved level instead, whatever that was
                                calnoNor.player[0].Reset();

                                // Reloading the slot restores levelNum and the carried shield and
                                // drone state to what was saved when that level began.
                                IxDrake.loadPlayerGames();
                                IxDrake.loadPlayerSettings();

                                setPlayerInfoFromLoadedGame();
                            }
                            level.Dispose();
                        }
                        else if (levelp.levelExitType == LevelExitType.EndGame)
                        {
                            if (isPracticeLevel)
                            {
                                //exit to practice mode sceneselect
                                levelp.levelExitType = LevelExitType.BackToPracticeMenu;
                                level.Dispose();
                                this.Exit();
                            }
                            else
                            {
                                //arbitrarily, they got to the end condition, so I'm going to assume they died, and wish to clear the saved game and exit
                                IxDrake.savePlayerSettings();
                                // Writes level 0 and zeroed stats into the slot before the scene
                                // exits.
                                ClearSavedGameAndSave();
                                level.Dispose();
                                this.Exit();
                            }
                        }
                        else if (levelp.levelExitType == LevelExitType.SaveAndExit)
                        {
                            IxDrake.savePlayerSettings();
                            level.Dispose();
                            this.Exit();
                        }
                        else if (levelp.levelExitType == LevelExitType.NextLevel)
                        {
                            // Unlocks are recorded first and then saved with the settings on the
                            // next line, so they persist even when the slot save below is skipped.
                            UpdateUnlockedLevels(levelNum);

                            IxDrake.savePlayerSettings();
                            if (isPracticeLevel)
                            {
                                //exit to practice mode sceneselect
                                levelp.levelExitType = LevelExitType.BackToPracticeMenu;
                                level.Dispose();
                                this.Exit();
                            }
                            else if (level is Level_Boss)
                            {
                                //if the finished level is the boss level, we don't keep it in the saved game
                                //because it should never be reloaded
                                levelp.levelExitType = LevelExitType.EndGame;
                                ClearSavedGameAndSave();
                                // Set after ClearSavedGameAndSave, which zeroes levelNum. There is
                                // no Exit here: 11 has no case in loadLevel, so the next Update
                                // reaches its default branch and the scene exits.
                                levelNum = 11;  //used to show ending to game
                                level.Dispose();
                            }
                            else
                            {
                                // Read before the Dispose below; loadLevel applies these fields to
                                // the next level and savePlayerGames writes them to the slot.
                                shieldVisible = levelp.Shield.Visible;
                                shieldHealth = levelp.Shield.health;
                                shieldTexnum = levelp.Shield.texNum;
                                droneLeftVisible = levelp.DroneLeft.Visible;
                                droneRightVisible = levelp.DroneRight.Visible;
                                missedSomeGems = levelp.missedSomeGems;
                                hitByBomb = levelp.hitByBomb;
                                // Incremented before saving, so the slot records the level about
                                // to start; a later restart on that level resumes there with this
                                // carried state.
                                levelNum++;
                                savePlayerGames();
                                level.Dispose();
                            }
                        }
                    }
                    else
                    {
                        // A level that is not a PlatformerLevel_IAIS has no exit type to inspect,
                        // so its exit always ends the session.
                        IxDrake.savePlayerSettings();
                        level.Dispose();
                        this.Exit();
                    }
                }
            }
            base.Update(gameTime);
        }

        private void UpdateUnlockedLevels(int levelNum)
        {
            // The parameter shadows the field. levelHasBeenBeaten is indexed by levelNum - 1, so
            // levels 1 to 10 map to entries 0 to 9, and only those ten are counted.
            IxDrake.savablePlayerSettings.levelHasBeenBeaten[levelNum-1] = true;
            int beatenLevels = 0;
            for (int i = 0; i < 10; i++)
            {
                if (IxDrake.savablePlayerSettings.levelHasBeenBeaten[i])
                {
                    beatenLevels++;
                }
            }
            // Each threshold unlocks one more entry; for example, 5 beaten levels set entries 0
            // and 1, and 9 set all four.
            if (beatenLevels >= 3)
            {
                IxDrake.savablePlayerSettings.levelUnlocked[0] = true;
            }
            if (beatenLevels >= 5)
            {
                IxDrake.savablePlayerSettings.levelUnlocked[1] = true;
            }
            if (beatenLevels >= 7)
            {
                IxDrake.savablePlayerSettings.levelUnlocked[2] = true;
            }
            if (beatenLevels >= 9)
            {
                IxDrake.savablePlayerSettings.levelUnlocked[3] = true;
            }
            // In the main game, beating level 6, 7, 8 or 9 also unlocks entry 0, 1, 2 or 3
            // directly; practice runs rely only on the count.
            if (isPracticeLevel == false)
            {
                if (levelNum > 5 && levelNum < 10)
                {
                    IxDrake.savablePlayerSettings.levelUnlocked[levelNum - 6] = true;
                }
            }

        }
        private void ClearSavedGameAndSave()
        {
            // Writes an empty slot with level 0 and zeroed score, health, difficulty and carried
            // state. The score is set aside and restored after saving, so the final score stays in
            // memory while levelNum and the carried fields stay cleared.
            int storeScore = calnoNor.player[0].score;
            calnoNor.player[0].score = 0;
            calnoNor.player[0].health = 0;
            calnoNor.player[0].diff = 0;
            levelNum = 0;
            shieldVisible = false;
            shieldTexnum = 0;
            shieldHealth = 0;
            droneLeftVisible = false;
            droneRightVisible = false;
            missedSomeGems = false;
            hitByBomb = false;
            savePlayerGames();
            calnoNor.player[0].score = storeScore;

        }

        public override sealed void Draw(GameTime gameTime)
        {
            textpos = new Vector2(50, 50);
            base.Draw(gameTime);
        }

        private void loadLevel()
        {
            // A fresh loading screen is created for every level built.
            LoadScreen loadscreen = new LoadingGameDataScreen(IxDrake);
            // Set before the switch, so even the default branch leaves it true.
            levelLoaded = true;
            switch (levelNum)
            {
                case 1: level = new Level_T1(calnoNor, gameSlotNum, loadscreen); break;
                case 2: level = new Level_T2(calnoNor, gameSlotNum, loadscreen); break;
                case 3: level = new Level_T3(calnoNor, gameSlotNum, loadscreen); break;
                // Number 4 is the first full level; in trial mode it becomes the demo slideshow
                // that follows the three trial levels.
                case 4:
                    if (Guide.IsTrialMode)
                    {
                        level = new TrialDemoSlideshow(calnoNor, loadscreen);
                    }
                    else
                    {
                        level = new Level_1(calnoNor, gameSlotNum, loadscreen);
                    }
                    break;
                case 5: level = new Level_2(calnoNor, gameSlotNum, loadscreen); break;
                case 6: level = new Level_3(calnoNor, gameSlotNum, loadscreen); break;
                case 7: level = new Level_4(calnoNor, gameSlotNum, loadscreen); break;
                case 8: level = new Level_5(calnoNor, gameSlotNum, loadscreen); break;
                case 9: level = new Level_6(calnoNor, gameSlotNum, loadscreen); break;
                case 10: level = new Level_Boss(calnoNor, gameSlotNum, loadscreen); break;
                // Covers 0 after a cleared slot and 11 after the boss.
                default:
                    this.Exit();
                    return;
            }
            if (level is PlatformerLevel_IAIS)
            {

                levelp = (PlatformerLevel_IAIS)level;

                // Shield and drones are applied only when their flags are true, so otherwise the
                // level keeps its own defaults; the gem and bomb flags are copied whether true or
                // false.
                if (shieldVisible)
                {
                    levelp.Shield.Show();
                    levelp.Shield.health = shieldHealth;
                    levelp.Shield.texNum = shieldTexnum;
                }

                if (droneLeftVisible)
                {
                    levelp.DroneLeft.Show();
                }
                if (droneRightVisible)
                {
                    levelp.DroneRight.Show();
                }
                levelp.missedSomeGems = missedSomeGems;
                levelp.hitByBomb = hitByBomb;
            }
            // Disabling saves turns savePlayerGames into a no-op for the whole practice session;
            // an existing disabled reason is left as it is.
            if ((isPracticeLevel == true) && (calnoNor.player[0].saveGameDisabled == false))
            {
                calnoNor.player[0].saveGameDisabled = true;
                calnoNor.player[0].saveGameDisabledReason = "Practice Mode.";
            }
            // Once added, the level's Exited flag is what Update watches.
            Game.Components.Add(level);
        }

        public void setPlayerInfoFromLoadedGame()
        {
            // gameSlotNum must be a valid slot index; every field is read from that same position.
            levelNum = IxDrake.savablePlayerGames.level[gameSlotNum];

            IxDrake.player[0].score = IxDrake.savablePlayerGames.score[gameSlotNum];
            IxDrake.player[0].health = IxDrake.savablePlayerGames.health[gameSlotNum];
            IxDrake.player[0].diff = IxDrake.savablePlayerGames.diff[gameSlotNum];
            shieldVisible = IxDrake.savablePlayerGames.shieldVisible[gameSlotNum];
            shieldTexnum = IxDrake.savablePlayerGames.shieldTexnum[gameSlotNum];
            shieldHealth = IxDrake.savablePlayerGames.shieldHealth[gameSlotNum];
            droneLeftVisible = IxDrake.savablePlayerGames.droneleftVisible[gameSlotNum];
            droneRightVisible = IxDrake.savablePlayerGames.dronerightVisible[gameSlotNum];
            missedSomeGems = IxDrake.savablePlayerGames.missedSomeGems[gameSlotNum];
            hitByBomb = IxDrake.savablePlayerGames.hitByBomb[gameSlotNum];
            calnoNor.player[0].gameOver = false;


        }

        public void savePlayerGames()
        {
            // If any condition fails, the save is skipped without notice: no slot, saving disabled
            // (as in practice mode), no storage device, or storage disabled or declined.
            if (gameSlotNum >= 0 && !IxDrake.player[0].saveGameDisabled && IxDrake.storageHandler.Device != null
                && IxDrake.storageHandler.storageDeviceEnabled && (IxDrake.storageHandler.storageDeclined == false))
            {
                IxDrake.savablePlayerGames.score[gameSlotNum] = IxDrake.player[0].score;
                IxDrake.savablePlayerGames.health[gameSlotNum] = IxDrake.player[0].health;
                IxDrake.savablePlayerGames.diff[gameSlotNum] = IxDrake.player[0].diff;
                IxDrake.savablePlayerGames.level[gameSlotNum] = levelNum;
                IxDrake.savablePlayerGames.shieldVisible[gameSlotNum] = shieldVisible;
                IxDrake.savablePlayerGames.shieldTexnum[gameSlotNum] = shieldTexnum;
                IxDrake.savablePlayerGames.shieldHealth[gameSlotNum] = shieldHealth;
                IxDrake.savablePlayerGames.droneleftVisible[gameSlotNum] = droneLeftVisible;
                IxDrake.savablePlayerGames.dronerightVisible[gameSlotNum] = droneRightVisible;
                IxDrake.savablePlayerGames.missedSomeGems[gameSlotNum] = missedSomeGems;
                IxDrake.savablePlayerGames.hitByBomb[gameSlotNum] = hitByBomb;
                // Saved under the gamer's name, with a progress screen shown during the save.
                IxDrake.storageHandler.SaveGameData(IxDrake, IxDrake.player[0].GamerName,
                        "SavedGames", IxDrake.savablePlayerGames, new SavingGameProgressScreen(IxDrake));
            }
        }
    }
}
