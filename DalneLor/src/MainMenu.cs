/*
 * Builds the title menu: a patrolling armada, white block platforms, portals whose labels depend
 * on trial mode, a sign sprite and a high-score panel. The panel is built from the game's
 * high-score list. Update calls initHighScoreList again on any frame where a storage device exists
 * and highScoreListInitialized is false, and that call sets the flag to true. Update also
 * refreshes the active gamer when player one's name has changed, holds player one's health at 100
 * and returns to the title on Back.
 */
using BelvoMex;
using BelvoMex.Game2D;
using BelvoMex.Game2D.Platformer;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.GamerServices;

namespace DalneLor
{
    public class MainMenu : PlatformerMenu
    {

        /// <summary>
        /// True once the panel has been built while a storage device existed. While it is false and
        /// a device exists, Update calls initHighScoreList.
        /// </summary>
        bool highScoreListInitialized = false;

        public MainMenu(CalnoNorGame game)
            : base(game)
        {
            enemyArmada.Add(new Armada_Patrollers(calnoNor, 0, 1, 500, cam, gridSize, shipGridSize, calnoNor.player[0].diff, calnoNor.rn, 0));

            Obj("WorldElements\\ani_block_white10", 1, 20, 1, 2);
            PlatEl(new int[] { -5, 0, 5, 0, 15, 0, 25, 0, 0, 5 });

            Obj("WorldElements\\ani_block_white5", 1, 20, 1, 2);
            PlatEl(new int[] { -5, 5, -5, 10, -5, 15 });

            Obj("WorldElements\\ani_block_white4", 1, 20, 1, 2);
            PlatEl(new int[] { 0, 10, 3, 10, 0, 15 });

            //********** PORTALS *************

            if (Guide.IsTrialMode)
            {
                // Trial and full versions share the portal codes -22 and -20; only the labels
                // differ.
                addPortal(7, 2, "Help, Info & Purchase", -22);
                addPortal(5, 7, "Start Trial Mission", -20);
            }
            else
            {
                addPortal(7, 2, "Help & Info", -22);
                addPortal(5, 7, "Start Mission", -20);
            }

            addPortal(3, 12, "Practice Levels", -45);
            addPortal(1, 17, "Options/Accomplishments", -21);
            addPortal(21, 2, "Exit Game", -14);

            Obj("MenuScreen\\BackToChange");
            PlatEl(-2, 3);

            initHighScoreList();

        }

        private void initHighScoreList()
        {
            Obj("MenuScreen\\bg_highscores");
            // Turns off collision for the object just added, so this line must follow the panel's
            // Obj call directly, keeping obj[objs - 1] the panel.
            obj[objs - 1].collisionType = CollisionType2D.none;
            PlatEl(14, 16);

            // Scores are right-aligned at x 19 and names left-aligned at x 21, one row per entry
            // going down from y 15. A list length of 5 fills rows 15 to 11.
            int basex = 19;
            int basey = 15;
            for (int i = 0; i < calnoNor.highScoreList.listLength; i++)
            {
                PlatLabelEl(basex, basey - i, calnoNor.gameFont[0], TextJustify.Right, calnoNor.highScoreList.highScore[i].ToString());
                PlatLabelEl(basex + 2, basey - i, calnoNor.gameFont[0], TextJustify.Left, calnoNor.highScoreList.highScoreName[i]);
            }

            // Marks the panel as built only if a device existed. Otherwise Update calls this
            // method again once one appears.
            highScoreListInitialized = calnoNor.storageHandler.Device != null;
        }

        public override sealed void Update(GameTime gameTime)
        {
            if(calnoNor.player[0].nameHasChanged)
            {
                calnoNor.player[0].setActiveGamer();
            }

            if (calnoNor.storageHandler.Device != null && !highScoreListInitialized)
            {
                initHighScoreList();
            }

            // Set every frame, so player one's health stays at 100 while this menu runs.
            calnoNor.player[0].health = 100f;

            //exit on back button
            // Allows the game to exit
            if (calnoNor.player[0].gpad.GetState().Back == ButtonState.Pressed)
            {
                goBackToTitle = true;
                this.Exit();
            }
            base.Update(gameTime);
        }

        public override sealed void Draw(GameTime gameTime)
        {
            base.Draw(gameTime);
        }
    }
}
