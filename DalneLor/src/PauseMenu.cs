/*
 * Builds a pause menu whose buttons depend on four constructor flags, with an end-and-post button
 * always added last. The constructor loads button art and menu sounds. FinalizeMenu, after the
 * base finishes, pushes buttons alternately left and right and queues moves back in. Draw picks a
 * help message from the highlighted button's retval, then hands off to the base draw. save_option
 * is kept in a field because Draw uses it to reword the restart and end messages.
 */
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using BelvoMex;
using BelvoMex.Menu;
using BelvoMex.Game2D;

namespace DalneLor
{
    public class PauseMenu : Menu
    {

        bool save_option;

        public PauseMenu(CalnoNorGame game, bool continue_option, bool restart_option, bool options_option, bool save_option)
            : base(game)
        {
            this.save_option = save_option;

            addMenuAnimation(MenuAnimationSet.GoOn, new Vector2(0, 1), new Vector2(0, 5), 1, 3);
            addMenuAnimation(MenuAnimationSet.GoOff, new Vector2(0, 0), new Vector2(0, 0), 1, 1);

            addMenuAnimation(MenuAnimationSet.HighLight, new Vector2(0, 6), new Vector2(0, 8), 1, 3);
            addMenuAnimation(MenuAnimationSet.GoToLight, new Vector2(0, 9), new Vector2(0, 14), 1, 2);
           

            minMenuSpacing = -40;

            // Buttons are added in this fixed order, so a button's index shifts when an earlier
            // option is turned off. Draw looks them up by retval string, not by index.
            if(continue_option == true) // continue
            {
                Obj("PauseScreen\\ContinueGameButton", 1, 15, 1, 1);
                MenuEl(game, "continue");
            }
            if (restart_option == true) // restart level
            {
                Obj("PauseScreen\\RestartLevelButton", 1, 15, 1, 1);
                MenuEl(game, "restart");
            }
            if (options_option == true) // options
            {
                Obj("PauseScreen\\OptionsButton", 1, 15, 1, 1);
                MenuEl(game, "options");
            }
            if (save_option == true) // exit and keep save
            {
                Obj("PauseScreen\\SaveExitButton", 1, 15, 1, 1);
                MenuEl(game, "saveexit");
            }

            // Added whatever the flags are, so the menu always has at least this element for
            // Draw's menuElement[selectedItem] lookup.
            Obj("PauseScreen\\EndPostButton", 1, 15, 1, 1);
            MenuEl(game, "endpost");
            

            // The three sounds go into the inherited menu sound fields.
            snd_menuClick = calnoNor.audioHandler.SetGameSound("menu");
            snd_menuSelect = calnoNor.audioHandler.SetGameSound("menuselect");
            snd_menuToggle = calnoNor.audioHandler.SetGameSound("menutoggle");
        }

        public override void FinalizeMenu()
        {
            // The base runs first, and the offsets below then adjust whatever positions it leaves.
            base.FinalizeMenu();

            // multiple flips between 1 and -1 each pass. Elements 0, 2 and 4 start 580 units left,
            // and elements 1 and 3 start 580 units right. The queued steps use the same sign. For
            // example, element 1 gets addMove(-60, 0), addMoveTo(-20, 0), addMove(10, 0), then
            // addMoveTo(0, 0).
            int multiple = 1;
            for (int i = 0; i < menuElement.Count; i++)
            {
                menuElement[i].pos.X -= 580 * multiple;
                
                menuElement[i].addMove(60 * multiple, 0);
                menuElement[i].addMoveTo(20 * multiple, 0);
                menuElement[i].addMove(-10 * multiple, 0);
                menuElement[i].addMoveTo(0, 0);
                menuElement[i].moveonce = true;

               
                multiple *= -1;
            }
        }
       

        public override void Draw(GameTime gameTime)
        {
            // Help text is centred on x = 640 at y = 575, with a second line at y = 600 when the
            // message is long.
            if (menuElement[selectedItem].retval == "continue")
            {
                centerString(calnoNor.gameFont[0], "Return to the game.", new Vector2(640, 575), Color.Yellow);
            }
            else if (menuElement[selectedItem].retval == "restart")
            {
                if (save_option == true)
                {
                    centerString(calnoNor.gameFont[0], "Restart from your saved progress at", new Vector2(640, 575), Color.Yellow);
                    centerString(calnoNor.gameFont[0], "the beginning of this level.", new Vector2(640, 600), Color.Yellow);

                }
                else
                {
                    centerString(calnoNor.gameFont[0], "Restart at the beginning of this level.", new Vector2(640, 575), Color.Yellow);
                }
            }
            else if (menuElement[selectedItem].retval == "saveexit")
            {
                centerString(calnoNor.gameFont[0], "Exit and keep your saved progress from", new Vector2(640, 575), Color.Yellow);
                centerString(calnoNor.gameFont[0], "the beginning of this level.", new Vector2(640, 600), Color.Yellow);

                
            }
            else if (menuElement[selectedItem].retval == "options")
            {
                centerString(calnoNor.gameFont[0], "Set game settings and view accomplishments", new Vector2(640, 575), Color.Yellow);
                
            }
            else if (menuElement[selectedItem].retval == "endpost")
            {
                if (save_option == true)
                {

                    // Only a score strictly above highScore[9] gets the posting wording; a tie
                    // with that entry does not.
                    if (calnoNor.player[0].score > calnoNor.highScoreList.highScore[9])
                    {
                        centerString(calnoNor.gameFont[0], "End your game, ERASE SAVED GAME DATA,", new Vector2(640, 575), Color.Yellow);
                        centerString(calnoNor.gameFont[0], "and post your score to the high score list.", new Vector2(640, 600), Color.Yellow);

                    }
                    else
                    {
                        centerString(calnoNor.gameFont[0], "End your game and ERASE SAVED GAME DATA", new Vector2(640, 575), Color.Yellow);

                    }
                }
                else
                {
                    // Without the save option, the posting wording also needs saving not disabled
                    // for player 0 and a non-null storage device. If any test fails, only "End
                    // your game." shows.
                    if (calnoNor.player[0].score > calnoNor.highScoreList.highScore[9]
                        && calnoNor.player[0].saveGameDisabled == false
                        && calnoNor.storageHandler.Device != null)
                    {
                        centerString(calnoNor.gameFont[0], "End your game", new Vector2(640, 575), Color.Yellow);
                        centerString(calnoNor.gameFont[0], "and post your score to the high score list.", new Vector2(640, 600), Color.Yellow);

                    }
                    else
                    {
                        centerString(calnoNor.gameFont[0], "End your game.", new Vector2(640, 575), Color.Yellow);

                    }

                }
            }
            
            // The help text is issued before base.Draw draws the menu itself.
            base.Draw(gameTime);
        }

    }
}
