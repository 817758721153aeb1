/*
 * Tracks one local player: their pad, signed-in gamer, score, health and lives, and whether saving
 * is allowed. The constructor resets the game values and starts as a guest. setActiveGamer records
 * the name at game start and sets the first save permission. While active, Update polls the pad
 * each frame, refreshes the gamer from the pad's slot, and recomputes save permission by comparing
 * the current name with the start name under the allowSave* flags.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.GamerServices;

namespace BelvoMex
{
    public class Player
    {
        public Gpad gpad;

        public Gamer gamer;
        public GamerProfile gamerProfile;

        public bool active;
        public string GamerName;
        public string nameAtGameStart;
        public Texture2D gamerPicture;

        public bool nameIsChanged;
        public bool nameHasChanged;

        public bool saveGameDisabled;
        public string saveGameDisabledReason;

        public bool allowSaveIfGamerHasChanged;
        public bool allowSaveIfGamerIsChanged;
        public bool allowSaveIfTrial;
        public bool allowSaveIfGamerLogsInLater;
        public bool allowSaveIfGamerLogsBackIn;

        public int score;
        public float health;
        public int lives;
        public bool gameOver;

        /// <summary>
        /// Set to 1 here; Reset does not change it.
        /// </summary>
        public int diff;

        public bool godmode;

        public bool[] accomplishments;

        private CalnoNorGame calnoNor;

        /// <summary>
        /// Reset runs before calnoNor is set, so it must not use calnoNor; setGamer(null) runs after,
        /// because it reads the blank picture.
        /// </summary>
        public Player(CalnoNorGame game)
        {
            Reset();
            diff = 1;
            allowSaveIfGamerHasChanged = true;
            allowSaveIfGamerIsChanged = false;
            allowSaveIfGamerLogsInLater = false;
            allowSaveIfTrial = false;

            // Ten accomplishment flags, all false at first.
            accomplishments = new bool[10];

            calnoNor = game;

            setGamer(null);
        }

        public void setGamer(Gamer gamer)
        {
            this.gamer = gamer;
            if (gamer == null)
            {
                // The "(Guest)" name is a marker that setActiveGamer and Update compare against to
                // detect that no gamer is signed in.
                GamerName = "(Guest)";
                gamerPicture = calnoNor.blankGamerPicture;
            }
            else
            {
                // The profile and picture are fetched only when the Gamertag differs from the
                // stored name, so calling this every frame with the same gamer reloads nothing.
                if (GamerName != gamer.Gamertag)
                {
                    GamerName = gamer.Gamertag;
                    gamerProfile = gamer.GetProfile();
                    // The stream is disposed as soon as the texture has been created from it.
                    using (System.IO.Stream picture = gamerProfile.GetGamerPicture())
                    {
                        gamerPicture = Texture2D.FromStream(calnoNor.device, picture);
                    }
                }
            }
        }

        public void setActiveGamer()
        {
            nameAtGameStart = GamerName;
            nameHasChanged = false;
            nameIsChanged = false;
            // In trial mode, unless trial saves are allowed, saving is disabled and the method
            // returns before the guest check.
            if (!allowSaveIfTrial)
            {
                if (Guide.IsTrialMode)
                {
                    saveGameDisabled = true;
                    saveGameDisabledReason = "Trial Mode";
                    return;
                }
            }
            if (GamerName == "(Guest)")
            {
                saveGameDisabled = true;
                saveGameDisabledReason = "No Gamer Logged In";
            }
            else
            {
                saveGameDisabled = false;
                saveGameDisabledReason = "(No Changes.)";
            }
        }

        public void Update(GameTime gameTime)
        {
            if (active)
            {
                gpad.Update(calnoNor, gameTime);
                // Indexes signed-in gamers by the pad's PlayerIndex. A null there makes setGamer
                // switch to the guest name.
                setGamer(Gamer.SignedInGamers[gpad.playerIndex]);

                // nameIsChanged reflects only the current frame. nameHasChanged latches after any
                // change and is cleared only by setActiveGamer.
                nameIsChanged = GamerName != nameAtGameStart;
                if (nameIsChanged) { nameHasChanged = true; }

                // In trial mode without allowSaveIfTrial nothing below runs, so the flags from
                // setActiveGamer stay as they were.
                if (allowSaveIfTrial || !(Guide.IsTrialMode))
                {
                    if (nameIsChanged)
                    {
                        // A player who started as guest and signs in later can, with this flag,
                        // make the new name the baseline and enable saving.
                        if (allowSaveIfGamerLogsInLater && (nameAtGameStart == "(Guest)"))
                        {
                            nameAtGameStart = GamerName;
                            saveGameDisabled = false;
                            nameIsChanged = false;
                            saveGameDisabledReason = "(Save if gamer logs in later is allowed.)";
                        }
                        else
                        {

                            // With the defaults (HasChanged true, IsChanged false), starting as
                            // "A" and switching to "B" disables saving with the reason "Gamer Has
                            // Changed".
                            if (!allowSaveIfGamerHasChanged)
                            {
                                saveGameDisabled = true;
                                saveGameDisabledReason = "Gamer Has Been Changed";
                            }
                            else
                            {
                                if (!allowSaveIfGamerIsChanged)
                                {
                                    saveGameDisabled = true;
                                    if (GamerName == "(Guest)") { saveGameDisabledReason = "Gamer Logged Out"; }
                                    else { saveGameDisabledReason = "Gamer Has Changed"; }
                                }
                                else
                                {
                                    saveGameDisabled = false;
                                    saveGameDisabledReason = "(Save is gamer is changed is allowed.)";
                                }
                            }
                        }
                    }
                    else
                    {
                        // Handles a return to the start name after a change. For example, A to B
                        // disables saving, and back to A enables it again, unless the current name
                        // is the guest name.
                        if ((nameHasChanged) && (allowSaveIfGamerHasChanged) && (GamerName != "(Guest)"))
                        {
                            saveGameDisabled = false;
                            saveGameDisabledReason = "(Save if gamer has changed is allowed.)";
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Restores only the per-game values. diff, accomplishments and the save flags are left
        /// alone.
        /// </summary>
        public void Reset()
        {
            score = 0;
            health = 100;
            lives = 3;
            gameOver = false;
            godmode = false;
        }
    }
}
