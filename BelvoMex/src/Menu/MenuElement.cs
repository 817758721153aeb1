/*
 * Menu entry at a fixed position that carries a retval string and may be linked to one slider and
 * one checkbox. AddSlider and AddCheckBox replace any earlier link.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using BelvoMex.Game2D;

namespace BelvoMex.Menu
{
    public class MenuElement : GameElement2D
    {
        public string retval;
        public MenuSlider menuSlider;
        public MenuCheckBox menuCheckBox;

        public MenuElement(CalnoNorGame game, GameObj2D gameObj2D, Vector2 pos, string retval) : base(game, gameObj2D, pos)
        {
            this.retval = retval;
        }

        public void AddCheckBox(MenuCheckBox menuCheckBox)
        {
            this.menuCheckBox = menuCheckBox;
        }

        public void AddSlider(MenuSlider menuSlider)
        {
            this.menuSlider = menuSlider;
        }
    }    
}
