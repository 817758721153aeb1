/*
 * Runs the game as a scene state machine on top of CalnoNorGame2D. LoadContent makes the logo
 * screen active. From then on, GameSpecificUpdate waits for the active scene to report Exited,
 * then removes and disposes it and adds the next screen: logo, then title, then menu, then play
 * and back to the menu. The menu's flags decide whether the game quits, returns to the title, or
 * starts or loads a game. Settings and saved games for player[0] are loaded and saved through
 * storageHandler only while saving for that player is enabled.
 */
using System.IO.IsolatedStorage;
using System.Collections.Generic;
using System.Xml.Serialization;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Storage;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Design;
using BelvoMex;


namespace DalneLor
{
    public class IAISGame : CalnoNorGame2D
    {
        LogoScreen logoScreen;
        TitleScreen titleScreen;

        /// <summary>
        /// Starts null; the transitions match activeScene to a screen by reference, so this field
        /// must always point at the live menu.
        /// </summary>
        MenuScreens menuScreen = null;

        PlayGame playGame = null;
  
        public bool tipsDisabled;
        public bool visualizationsDisabled;

        public SavablePlayerSettings savablePlayerSettings;
        public SavablePlayerGames savablePlayerGames;

        
        
        /// <summary>
        /// Creates an empty high score list and default settings, so a settings object exists
        /// before any load.
        /// </summary>
        public IAISGame() : base("IAccidentallyEP1", true)
        {
            highScoreList = new HighScoreList();
            savablePlayerSettings = new SavablePlayerSettings();
            
        }

        protected override void Initialize()
        {
            base.Initialize();
        }

        /// <summary>
        /// Load your graphics content.
        /// </summary>
        protected override void LoadContent()
        {
            // The logo screen is both registered as a component and made the active scene;
            // GameSpecificUpdate dereferences activeScene from then on.
            base.LoadContent();
            logoScreen = new LogoScreen(this);
            Components.Add(logoScreen);
            gameStateInfo.activeScene = logoScreen;
        }

        /// <summary>
        /// Unload your graphics content.
        /// </summary>
        protected override void UnloadContent()
        {
            base.UnloadContent();
        }

        protected override void Update(GameTime gameTime)
        {
            base.Update(gameTime);
            
        }

        protected override void GameSpecificUpdate(GameTime gameTime) 
        {

            // Nothing happens until the active scene exits. The else-if chain then picks one
            // transition by which screen instance is active.
            if(gameStateInfo.activeScene.Exited) 
            {
                if(gameStateInfo.activeScene == playGame) 
                {
                    
                    

                    // A high score is recorded and saved only when saving is enabled and the level
                    // ended with EndGame. Other exit types, such as SaveAndExit, skip it.
                    if (!player[0].saveGameDisabled && playGame.levelp.levelExitType == LevelExitType.EndGame)
                    {
                        highScoreList.Add(player[0].score, player[0].GamerName);
                        storageHandler.SaveGameData(this, "GameData", "HighScores", highScoreList, new LoadingGameDataScreen(this));
                    }
                    Components.Remove(playGame);
                    player[0].gameOver = false;
                    // isPracticeLevel is read here, before playGame is disposed four lines below.
                    menuScreen = new MenuScreens(this, playGame.isPracticeLevel);
                    gameStateInfo.activeScene = menuScreen;
                    menuScreen.Show();
                    Components.Add(menuScreen);
                    playGame.Dispose();
                }
                else if (gameStateInfo.activeScene == logoScreen) 
                {
                    Components.Remove(logoScreen);
                    logoScreen.Dispose();
                    titleScreen = new TitleScreen(this);
                    gameStateInfo.activeScene = titleScreen;
                    titleScreen.Show();
                    Components.Add(titleScreen);

                }
                else if (gameStateInfo.activeScene == titleScreen)
                {
                    Components.Remove(titleScreen);
                    titleScreen.Dispose();
                    menuScreen = new MenuScreens(this, false);
                    gameStateInfo.activeScene = menuScreen;
                    menuScreen.Show();
                    Components.Add(menuScreen);

                }
                else if(gameStateInfo.activeScene == menuScreen) 
                {
                    // tmpScreen keeps the exiting menu so its flags can still be read after it is
                    // disposed and menuScreen is nulled. exitGame is checked first, and the first
                    // flag that is set wins.
                    MenuScreens tmpScreen = menuScreen;
                    Components.Remove(menuScreen);
                    tmpScreen.Dispose();
                    menuScreen = null;
                    if(gameStateInfo.exitGame) 
                    {
                        this.Exit();
                    }
                    else if (tmpScreen.goBackToTitle) 
                    {
                        titleScreen = new TitleScreen(this);
                        gameStateInfo.activeScene = titleScreen;
                        titleScreen.Show();
                        Components.Add(titleScreen);
                    }
                    else if (tmpScreen.startNewGame)
                    {
                        if (tmpScreen.isPracticeLevel)
                        {
                            // Practice uses slot -1 and a last argument of -playerColResult - 34.
                            // For example, playerColResult 0 gives -34, and 2 gives -36.
                            playGame = new PlayGame(this, false, -1, -tmpScreen.playerColResult - 34);
                        }
                        else 
                        {
                            // A normal new game uses the chosen slot with -1 as the last argument;
                            // loading below passes true with the slot instead.
                            playGame = new PlayGame(this, false, tmpScreen.gameSlotNum, -1);
                        }
                        gameStateInfo.activeScene = playGame;
                        playGame.Show();
                        Components.Add(playGame);
                    }
                    else if(tmpScreen.loadSavedGame) 
                    {
                        
                        playGame = new PlayGame(this, true, tmpScreen.gameSlotNum, -1);
                        gameStateInfo.activeScene = playGame;
                        playGame.Show();
                        Components.Add(playGame);
                    }
                }
            }
        }

        protected override void handleStoragePull() 
        {
            // Disables saving and records the reason before the base handling runs.
            // savePlayerSettings then skips saving, because this reason is not the practice one.
            player[0].saveGameDisabled = true;
            player[0].saveGameDisabledReason = "Storage Device Removed";
            base.handleStoragePull();
        }

        public void loadPlayerGames()
        {
            // When saving is disabled, savablePlayerGames is left unchanged, and stays null if it
            // was never loaded.
            if (!player[0].saveGameDisabled)
            {
                savablePlayerGames = (SavablePlayerGames)storageHandler.LoadGameData(this, player[0].GamerName, "SavedGames", typeof(SavablePlayerGames), null);
                if (savablePlayerGames == null)
                {
                    savablePlayerGames = new SavablePlayerGames();
                }
                else 
                {
                    // For each of the first five slots, a level from 1 to 3 is raised by 3, so 2
                    // becomes 5. Levels of 0 or 4 and above are left unchanged.
                    for (int i = 0; i < 5; i++) 
                    {
                        if (savablePlayerGames.level[i] < 4 && savablePlayerGames.level[i] > 0) 
                        {
                            savablePlayerGames.level[i] += 3;
                        }
                    }
                }
            }
        }

        public void loadPlayerSettings() 
        {
            if (!player[0].saveGameDisabled) { 
                // A null load falls back to defaults before any setting is applied. The loaded
                // values then drive audio, accomplishments, rumble, tips and visualizations.
                savablePlayerSettings = (SavablePlayerSettings)storageHandler.LoadGameData(this,player[0].GamerName, "Settings", typeof(SavablePlayerSettings), null);
                if (savablePlayerSettings == null)
                {
                    savablePlayerSettings = new SavablePlayerSettings();
                }
                audioHandler.SetVolumeToUserLevels(savablePlayerSettings.musicDisabled, savablePlayerSettings.soundDisabled, savablePlayerSettings.musicVolume, savablePlayerSettings.soundVolume);
                player[0].accomplishments = savablePlayerSettings.accomplishments;
                player[0].gpad.rumbleDisabled = savablePlayerSettings.rumbleDisabled;
                tipsDisabled = savablePlayerSettings.tipsDisabled;
                visualizationsDisabled = savablePlayerSettings.visualizationsDisabled;
            }
        }

        public void savePlayerSettings()
        {
            // Saving is still allowed while disabled if the reason is exactly "Practice Mode.".
            // Even then, a present, enabled and not declined storage device is required.
            if (!player[0].saveGameDisabled || player[0].saveGameDisabledReason == "Practice Mode.") 
            { 
                
               if(storageHandler.Device != null && storageHandler.storageDeviceEnabled && !storageHandler.storageDeclined) 
               {
                    // Copies the live values back into the settings object, the reverse of
                    // loadPlayerSettings. The sound settings come from audioHandler's default
                    // channel values.
                    savablePlayerSettings.accomplishments = player[0].accomplishments;
                    savablePlayerSettings.rumbleDisabled = player[0].gpad.rumbleDisabled;
                    savablePlayerSettings.musicDisabled = audioHandler.musicDisabled;
                    savablePlayerSettings.soundDisabled = audioHandler.defaultDisabled;
                    savablePlayerSettings.musicVolume = audioHandler.musicVolume;
                    savablePlayerSettings.soundVolume = audioHandler.defaultVolume;
                    savablePlayerSettings.tipsDisabled = tipsDisabled;
                    savablePlayerSettings.visualizationsDisabled = visualizationsDisabled;
                    storageHandler.SaveGameData(this, player[0].GamerName, "Settings", savablePlayerSettings, null); 
               }
            }
        }
    }
}
