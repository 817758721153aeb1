/*
 * Builds a pause-style menu with three buttons: restart, save-and-exit and end-post. It uses one
 * animation downward and one upward.
 */
namespace DalneLor
{
    using Microsoft.Xna.Framework;
    using Microsoft.Xna.Framework.Graphics;
    using Microsoft.Xna.Framework.Input;
    using BelvoMex;
    using BelvoMex.Game2D;
    using BelvoMex.Menu;

    public class ContinueMenu : Menu
    {
        public ContinueMenu(CalnoNorGame game)
            : base(game)
        {
            addMenuAnimation(MenuAnimationSet.moveDown, new Vector2(), new Vector2(0f, 3f), 1, 1);
            addMenuAnimation(MenuAnimationSet.moveUp, new Vector2(0f, 4f), new Vector2(0f, 7f), 1, 1);
            // Each Obj call is followed by the MenuEl that uses its texture, so the pairs must
            // stay together and in this order.
            this.Obj("PauseScreen\\RestartLevelButton", 1, 8, 1, 1);
            this.MenuEl(game, "restart");
            this.Obj("PauseScreen\\ExitButton", 1, 8, 1, 1);
            this.MenuEl(game, "saveexit");
            this.Obj("PauseScreen\\EndPostButton", 1, 8, 1, 1);
            this.MenuEl(game, "endpost");
        }
    }
}
