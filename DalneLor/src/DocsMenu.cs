/*
 * Builds a help-and-info menu from white blocks and labelled portals. A purchase portal is added
 * only in trial mode when the marketplace did not fail, and two error labels appear when it did.
 * The constructor lays out everything once, Update watches player one's Back button to return to
 * the title, and Draw defers wholly to the base menu.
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
    class DocsMenu : PlatformerMenu
    {
        public DocsMenu(CalnoNorGame game, bool marketplaceError)
            : base(game)
        {
            // Each Obj call picks the block sprite that the following PlatEl calls place, so the
            // sprite must be chosen before its coordinates.
            Obj("WorldElements\\ani_block_white5", 1, 20, 1, 2);
            PlatEl(new int[] { -5, 5, -5, 10, 30, 5, 30, 10 });

            Obj("WorldElements\\ani_block_white4", 1, 20, 1, 2);
            PlatEl(new int[] { 0, 10, 26, 10});

            Obj("WorldElements\\ani_block_white10", 1, 20, 1, 2);
            PlatEl(new int[] { -5, 0, 5, 0, 15, 0, 25, 0, 0, 5, 20, 5 });

            //********** PORTALS *************
            if (Guide.IsTrialMode && !marketplaceError)
            {
                // No Obj call comes between, so this extra block uses the white10 sprite selected
                // last, below the purchase portal at x 14, y 12.
                PlatEl(10, 10);
                addPortal(14, 12, "Purchase Full Game", -34);
            }

            addPortal(5, 2, "Help!", -18);
            addPortal(3, 7, "Difficulty Levels", -17);
            addPortal(1, 12, "Whahappened?", -16);

            addPortal(25, 7, "Also Available", -19);
            addPortal(27, 12, "Credits", -15);
            addPortal(23, 2, "Main Menu", -33);

            if (marketplaceError)
            {
                // The two lines are centred on x 15 at y 12 and 11.
                PlatLabelEl(15, 12, calnoNor.gameFont[0], TextJustify.Center, "Error Accessing Marketplace :(");
                PlatLabelEl(15, 11, calnoNor.gameFont[0], TextJustify.Center, "Make sure your controller is logged into a Live! account.");
            }
        }

        public override sealed void Update(GameTime gameTime)
        {
            //exit on back button
            // Allows the game to exit
            if (calnoNor.player[0].gpad.GetState().Back == ButtonState.Pressed)
            {
                // goBackToTitle is set ahead of Exit, and base.Update still runs afterwards in the
                // same frame.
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
