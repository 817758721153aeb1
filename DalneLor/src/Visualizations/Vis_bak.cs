/*
 * Draws a background image chosen by number, moved sideways with the level's shaking camera.
 * Update does no work of its own.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using BelvoMex;
using BelvoMex.Game2D;

namespace DalneLor.Visualizations
{
    public class Vis_bak: Vis
    {
        Texture2D bg;
        int backHeight;
        Rectangle displayRect;
        public Vis_bak(CalnoNorGame game, int skynum)
            : base(game)
        {

            // skynum is appended to the path, so 2 loads "vis\\bak2".
            bg = game.Content.Load<Texture2D>("vis\\bak" + skynum);

            alldone = false;
            backHeight = bg.Height - 180;


            displayRect = new Rectangle(0, 0, 1280, 720);

        }

        public override void Update(PlatformerLevel_IAIS pl, GameTime gameTime)
        {
            

            base.Update(gameTime);
        }

        public override void Draw(PlatformerLevel_IAIS pl, GameTime gameTime)
        {
            // Only the camera's X feeds the draw position. Y stays 0, so the image shifts sideways
            // but never vertically.
            calnoNor.alphaBatch.Draw(bg, calnoNor.screenRectangle(new Vector2(pl.shakerCam.X, 0), bg), Color.White);

            base.Draw(gameTime);
        }

    }
}
