/*
 * Menu scene that shows one screen at a time: a PlatformerMenu, a document screen, the options
 * menu or the accomplishments menu. The setters fill one slot and null the one they replace, and
 * the if/else chain in Update drives the first slot that is not null. When a PlatformerMenu exits,
 * its playerColResult code either opens another screen or sets flags such as startNewGame,
 * loadSavedGame, goBackToTitle and gameSlotNum, or player 0's difficulty. It then calls Exit so
 * the caller can read them.
 */
#region Using Statements
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using BelvoMex;
#endregion

namespace DalneLor
{
    public class MenuScreens : Scene2D
    {
        // Declare other components.
        IAISGame IxDrake;
        /// <summary>
        /// Background that is drawn over the full screen before anything else in each Draw.
        /// </summary>
        Texture2D rustBak;

        public PlatformerMenu currentMenu;
        public DocScreen currentDocScreen;
        public OptionsMenu optionsMenu;
        public AccomplishmentMenu accomplishmentsMenu;

        public bool optionsMenuUp;
        public bool marketplaceError;
        public bool startNewGame;
        public bool loadSavedGame;
        public bool goBackToTitle;
        /// <summary>
        /// Code from the last menu that exited; its negative ranges choose a difficulty, a save
        /// slot, a practice level or a screen to open.
        /// </summary>
        public int playerColResult;
        /// <summary>
        /// Save slot 0 to 4, taken from the result code, or -1 when saving is off or there is no
        /// storage device.
        /// </summary>
        public int gameSlotNum;
        public bool loadSlotSelected;

        public bool isPracticeLevel;

        public MenuScreens(CalnoNorGame game, bool isPracticeLevel)
            : base(game, new LoadingGameDataScreen(game))
        {
            rustBak = Game.Content.Load<Texture2D>("rustBak");
            calnoNor.player[0].setActiveGamer();
            this.IxDrake = (IAISGame)Game;
            this.isPracticeLevel = isPracticeLevel;
            if (isPracticeLevel)
            {
                setPracticeLevelsMenu();
            }
            else
            {
                setMainMenu();
            }

            calnoNor.audioHandler.SetOrResumeBackSong("latesong");
        }

        private void setMainMenu()
        {
            // Clears the practice flag so that a later difficulty choice starts a normal game
            // instead of returning to the practice list.
            isPracticeLevel = false;
            currentMenu = new MainMenu(IxDrake);
        }

        private void setDiffMenu()
        {
            currentMenu = new DifficultyMenu(IxDrake);
        }

        private void setSaveSlotMenu()
        {
            currentMenu = new SaveSlotMenu(IxDrake);
        }

        private void setDocMenu()
        {
            // marketplaceError is passed once and then cleared, so only the next docs menu shows
            // the error.
            currentMenu = new DocsMenu(IxDrake, marketplaceError);
            marketplaceError = false;
        }

        private void setOptionsMenu()
        {
            currentMenu = null;
            // Settings are reloaded before the options menu is built for player 0, and Update
            // saves them again on accept or cancel.
            IxDrake.loadPlayerSettings();
            optionsMenu = new OptionsMenu(IxDrake, calnoNor.player[0]);
        }

        private void setAccomplishmentsMenu()
        {
            currentMenu = null;
            accomplishmentsMenu = new AccomplishmentMenu(IxDrake, calnoNor.player[0].accomplishments);
        }

        private void setPracticeLevelsMenu()
        {
            currentMenu = new PracticeLevelsMenu(IxDrake);
        }

        private void setDocScreen(string docname, bool multipleTextures)
        {
            currentMenu = null;
            currentDocScreen = new DocScreen(calnoNor, docname, multipleTextures);
        }

        private void setDocScreen(string docname)
        {
            setDocScreen(docname, false);
        }

        private void killCurrentMenu()
        {
            // Callers must read goBackToTitle, playerColResult and loadSlotSelected before this
            // call, because the menu is disposed and dropped here.
            currentMenu.Dispose();
            currentMenu = null;
        }

        public override sealed void Update(GameTime gameTime)
        {
            // While loading, only base.Update runs.
            if (!stillLoading)
            {
                if (currentMenu != null)
                {
                    currentMenu.Update(gameTime);
                    if (currentMenu.Exited)
                    {
                        goBackToTitle = currentMenu.goBackToTitle;
                        playerColResult = currentMenu.playerColResult;
                        if (currentMenu is SaveSlotMenu)
                        {
                            SaveSlotMenu ssm = (SaveSlotMenu)currentMenu;
                            // Read now because the slot code is handled further down in this same
                            // pass, after the menu has been disposed.
                            loadSlotSelected = ssm.loadSlotSelected;
                        }
                        killCurrentMenu();

                        // Exit does not leave Update, so the result chain below still runs.
                        if (goBackToTitle) { Exit(); }
                        if (playerColResult < -7 && playerColResult > -14)
                        {
                            // Codes -8 to -13 map to difficulty 0 to 5: -8 gives 8 - 8 = 0 and -13
                            // gives 5. In practice mode the practice list returns instead of a
                            // game starting.
                            calnoNor.player[0].diff = -playerColResult - 8;
                            if (isPracticeLevel)
                            {
                                setPracticeLevelsMenu();
                            }
                            else
                            {
                                startNewGame = true;
                                Exit();
                            }
                        }
                        else if (playerColResult == -14)
                        {
                            calnoNor.gameStateInfo.exitGame = true;
                            Exit();
                        }
                        else if (playerColResult == -15)
                        {
                            setDocScreen("Credits", true);
                        }
                        else if (playerColResult == -16)
                        {
                            setDocScreen("Backstory");
                        }
                        else if (playerColResult == -17)
                        {
                            setDocScreen("Diff", true);
                        }
                        else if (playerColResult == -18)
                        {
                            setDocScreen("Help", true);
                        }
                        else if (playerColResult == -19)
                        {
                            setDocScreen("Alsoavailable");
                        }
                        else if (playerColResult == -20)
                        {
                            // Without saving, the slot menu is skipped and gameSlotNum becomes -1
                            // before the difficulty menu opens.
                            if (calnoNor.player[0].saveGameDisabled || calnoNor.storageHandler.Device == null)
                            {
                                gameSlotNum = -1;
                                setDiffMenu();
                            }
                            else { setSaveSlotMenu(); }
                        }
                        else if (playerColResult == -21)
                        {
                            setOptionsMenu();
                        }
                        else if (playerColResult == -22)
                        {
                            setDocMenu();
                        }
                        else if (playerColResult < -22 && playerColResult > -28)
                        {
                            // Codes -23 to -27 give slots 0 to 4; for example, -25 gives 2.
                            // Loading exits at once, while a new game still asks for a difficulty.
                            if (loadSlotSelected)
                            {
                                loadSavedGame = true;
                                gameSlotNum = -playerColResult - 23;
                                Exit();
                            }
                            else
                            {
                                gameSlotNum = -playerColResult - 23;
                                setDiffMenu();
                            }
                        }
                        else if (playerColResult == -33)
                        {
                            setMainMenu();
                        }
                        else if (playerColResult == -34)
                        {
                            try
                            {
                                // If this call throws, the docs menu reopens with marketplaceError
                                // set.
                                Guide.ShowMarketplace(calnoNor.player[0].gpad.playerIndex);
                                goBackToTitle = true;
                                Exit();
                            }
                            catch
                            {
                                marketplaceError = true;
                                setDocMenu();
                            }
                        }
                        else if (playerColResult < -34 && playerColResult > -45)
                        {
                            // Codes -35 to -44 start a practice level at once, while -45 first
                            // asks for a difficulty.
                            isPracticeLevel = true;
                            startNewGame = true;
                            Exit();
                        }
                        else if (playerColResult == -45)
                        {
                            isPracticeLevel = true;
                            setDiffMenu();
                        }
                    }
                }
                else if (currentDocScreen != null)
                {
                    currentDocScreen.Update(gameTime);
                    if (currentDocScreen.Exited)
                    {
                        currentDocScreen = null;
                        // Every document screen returns to the docs menu when it exits.
                        setDocMenu();
                    }
                }
                else if (optionsMenu != null)
                {
                    String optionsReturn = optionsMenu.Update(gameTime);
                    if (optionsReturn == "accept" || optionsReturn == "cancelled")
                    {
                        IxDrake.savePlayerSettings();
                        optionsMenu = null;
                        setMainMenu();
                    }
                    else if (optionsReturn == "accomplishments")
                    {
                        optionsMenu = null;
                        setAccomplishmentsMenu();
                    }
                }
                else if (accomplishmentsMenu != null)
                {
                    String accomplishmentsReturn = accomplishmentsMenu.Update(gameTime);
                    if (accomplishmentsReturn == "cancelled")
                    {
                        accomplishmentsMenu = null;
                        setMainMenu();
                    }
                }
            }
            base.Update(gameTime);
        }

        public override sealed void Draw(GameTime gameTime)
        {
            // The background comes first, then the PlatformerMenu and the base scene, and the
            // other screens last so they are drawn on top.
            calnoNor.alphaBatch.Draw(rustBak, calnoNor.fullScreenRectangle, Color.White);
            if (currentMenu != null) { currentMenu.Draw(gameTime); }
            base.Draw(gameTime);
            if (currentDocScreen != null) { currentDocScreen.Draw(gameTime); }
            if (optionsMenu != null) { optionsMenu.Draw(gameTime); }
            if (accomplishmentsMenu != null) { accomplishmentsMenu.Draw(gameTime); }
        }
    }
}
