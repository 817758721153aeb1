/*
 * Both menus are built as small platformer levels with health, markers and pause turned off.
 * SaveSlotMenu loads the saved games first, then places five slot portals with score and health
 * labels, plus a Main Menu portal. If saving is unavailable, Update leaves at once with the Main
 * Menu code. An empty slot exits immediately. A filled slot waits for Y to overwrite it or B to
 * load it, and Draw shows those prompts.
 */
namespace DalneLor
{
    #region Using Statements
    using Microsoft.Xna.Framework;
    using Microsoft.Xna.Framework.Audio;
    using Microsoft.Xna.Framework.Graphics;
    using Microsoft.Xna.Framework.Input;
    using Microsoft.Xna.Framework.Media;
    using Microsoft.Xna.Framework.Storage;
    using Microsoft.Xna.Framework.GamerServices;
    using BelvoMex.Game2D;
    using BelvoMex.Game2D.Platformer;
    using BelvoMex;
    using BelvoMex.Menu;
    #endregion

    public class PlatformerMenu : PlatformerLevelMaker
    {
        public bool goBackToTitle;

        /// <summary>
        /// Passes 0 and no load screen to the level base.
        /// </summary>
        public PlatformerMenu(CalnoNorGame game) : base(game, 0, null)
        {
            hidehealth = true;
            hidemarkers = true;
            disablepause = true;
        }
    }



    public class SaveSlotMenu : PlatformerMenu
    {
        /// <summary>
        /// Zero-based slot index worked out in Update and read again by Draw.
        /// </summary>
        int tempslotnum = 0;
        /// <summary>
        /// True only when B chose a filled slot; it stays false for a new game, an overwrite or a
        /// return to the main menu.
        /// </summary>
        public bool loadSlotSelected = false;

        public SaveSlotMenu(CalnoNorGame game) : base(game)
        {
            // Must run before the labels below, since every label string reads savablePlayerGames.
            IxDrake.loadPlayerGames();
            #region saveslot0
            Obj("WorldElements\\ani_block_white10", 1, 20, 1, 2);
            PlatEl(new int[] { -5, 0, 5, 0, 15, 0, 25, 0, 0, 5, 20, 5 });
            Obj("WorldElements\\ani_block_white5", 1, 20, 1, 2);
            PlatEl(new int[] { -5, 5, -5, 10, 30, 5, 30, 10 });
            Obj("WorldElements\\ani_block_white4", 1, 20, 1, 2);
            PlatEl(new int[] { 0, 10, 26, 10 });
            // Slots use portal codes -23 to -27 in order. Update turns a code back into an index
            // with -playerColResult - 23, so -25 gives index 2, the third slot.
            addPortal(5, 2, (levelNumString(1) + levelDiffString(1)), -23);
            LabelObj(calnoNor.gameFont[0], TextJustify.center, levelScoreString(1));
            PlatEl(5, 1);
            LabelObj(calnoNor.gameFont[0], TextJustify.zero, levelHealthString(1));
            PlatEl(7, 1);
            #endregion
            #region saveslot1
            addPortal(3, 7, (levelNumString(2) + levelDiffString(2)), -24);
            LabelObj(calnoNor.gameFont[0], TextJustify.center, levelScoreString(2));
            PlatEl(3, 6);
            LabelObj(calnoNor.gameFont[0], TextJustify.zero, levelHealthString(2));
            PlatEl(5, 6);
            #endregion
            #region saveslot2
            addPortal(1, 12, (levelNumString(3) + levelDiffString(3)), -25);
            LabelObj(calnoNor.gameFont[0], TextJustify.center, levelScoreString(3));
            PlatEl(1, 11);
            LabelObj(calnoNor.gameFont[0], TextJustify.zero, levelHealthString(3));
            PlatEl(3, 11);
            #endregion
            #region saveslot3
            addPortal(25, 7, (levelNumString(4) + levelDiffString(4)), -26);
            // In slots 3 and 4 the justification is swapped: the score sits two units right of the
            // portal and the health label is centred on it.
            LabelObj(calnoNor.gameFont[0], TextJustify.zero, levelScoreString(4));
            PlatEl(27, 6);
            LabelObj(calnoNor.gameFont[0], TextJustify.center, levelHealthString(4));
            PlatEl(25, 6);
            #endregion
            #region saveslot4
            addPortal(27, 12, (levelNumString(5) + levelDiffString(5)), -27);
            LabelObj(calnoNor.gameFont[0], TextJustify.zero, levelScoreString(5));
            PlatEl(29, 11);
            LabelObj(calnoNor.gameFont[0], TextJustify.center, levelHealthString(5));
            PlatEl(27, 11);
            #endregion
            // -33 is also the code Update forces when saving is unavailable, so both paths end the
            // same way.
            addPortal(23, 2, ("Main Menu"), -33);
        }

        /// <summary>
        /// gamenum is 1-based. Empty slots, and difficulty values outside 0 to 5, give an empty
        /// string.
        /// </summary>
        public string levelDiffString(int gamenum)
        {
            string returnstr = "";
            if (IxDrake.savablePlayerGames.level[gamenum - 1] > 0)
                switch (IxDrake.savablePlayerGames.diff[gamenum - 1])
                {
                    case 0:
                        returnstr = "(Easy)";
                        break;
                    case 1:
                        returnstr = "(Normal)";
                        break;
                    case 2:
                        returnstr = "(Hard)";
                        break;
                    case 3:
                        returnstr = "(Precision)";
                        break;
                    case 4:
                        returnstr = "(Expert)";
                        break;
                    case 5:
                        returnstr = "(Insane)";
                        break;
                }
            else
                returnstr = "";
            return returnstr;
        }

        /// <summary>
        /// A level below 1 means the slot is empty, and 10 is the boss level. Other levels are
        /// shown minus 3, so a stored 4 reads "Level 1 ". The trailing space separates it from the
        /// difficulty appended by the caller, as in "Level 1 (Easy)".
        /// </summary>
        public string levelNumString(int gamenum)
        {
            string returnstr;
            if (IxDrake.savablePlayerGames.level[gamenum - 1] < 1)
                returnstr = "EMPTY SLOT";
            else
                if (IxDrake.savablePlayerGames.level[gamenum - 1] == 10)
                    returnstr = "Boss Level";
                else
                    returnstr = "Level " + (IxDrake.savablePlayerGames.level[gamenum - 1] - 3) + " ";
            return returnstr;
        }

        /// <summary>
        /// Empty slots get an empty label, so nothing shows under their portal.
        /// </summary>
        public string levelScoreString(int gamenum)
        {
            string returnstr;
            if (IxDrake.savablePlayerGames.level[gamenum - 1] < 1)
                returnstr = "";
            else
                returnstr = "Score: " + IxDrake.savablePlayerGames.score[gamenum - 1];
            return returnstr;
        }

        public string levelHealthString(int gamenum)
        {
            string returnstr;
            // Health is shown as a percentage; an empty slot gets an empty label.
            if (IxDrake.savablePlayerGames.level[gamenum - 1] < 1)
                returnstr = "";
            else
                returnstr = "Health: " + IxDrake.savablePlayerGames.health[gamenum - 1] + "%";
            return returnstr;
        }

        public sealed override void Update(GameTime gameTime)
        {
            // Once an exit has started, no further choices are handled.
            if (!Exiting && !Exited)
            {
                // If saving is disabled, no storage device is set or the player's name has
                // changed, the menu acts as if Main Menu was chosen.
                if (calnoNor.player[0].saveGameDisabled || calnoNor.storageHandler.Device == null || calnoNor.player[0].nameIsChanged)
                {
                    playerColResult = -33;
                    Exit();
                }
                if (saveslotselected)
                {
                    // Here playerColResult is treated as a slot portal code from -23 to -27,
                    // giving an index of 0 to 4.
                    tempslotnum = -playerColResult - 23;
                    if (IxDrake.savablePlayerGames.level[tempslotnum] > 0)
                    {
                        // If Y and B are pressed in the same frame, both branches run and
                        // loadSlotSelected ends up true.
                        if (gps.Y == ButtonState.Pressed)
                        {
                            calnoNor.audioHandler.PlayGameSound(snd_portal);
                            Exit();
                        }
                        if (gps.B == ButtonState.Pressed)
                        {
                            loadSlotSelected = true;
                            calnoNor.audioHandler.PlayGameSound(snd_portal);
                            Exit();
                        }
                    }
                    else
                    {
                        // An empty slot needs no confirmation: it exits with loadSlotSelected
                        // false.
                        calnoNor.audioHandler.PlayGameSound(snd_portal);
                        Exit();
                    }
                }
                // The flag is cleared before base.Update. It is true again in Draw only if the
                // base update set it again during this frame.
                saveslotselected = false;
            }
            base.Update(gameTime);
        }

        public sealed override void Draw(GameTime gameTime)
        {
            base.Draw(gameTime);
            if (saveslotselected)
                if (IxDrake.savablePlayerGames.level[tempslotnum] > 0)
                {
                    centerString(calnoNor.mainFont, "Press B to Load This Saved Game", new Vector2(640, 275), Color.Yellow);
                    centerString(calnoNor.mainFont, "Press Y To Overwrite and Save New Game Here", new Vector2(640, 300), Color.Yellow);
                }
        }
    }
}
