/*
 * Fades in a skull image that keeps growing around the screen centre until it flags itself done.
 * Update lowers counter by 0.003 and scales size by 1.02 on each call. Draw uses 1 - counter as
 * the opacity and size as the half-extent around pos.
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
    public class Vis_Skull: Vis
    {
        protected Texture2D bg;

        protected float counter, counterdown;

        Vector2 pos, size;

        public Vis_Skull(CalnoNorGame game)
            : base(game)
        {
            counter = 1;
            counterdown = .003f;
            pos = new Vector2(640, 360);
            size = new Vector2(640, 360);
            alldone = false;
            bg = game.Content.Load<Texture2D>("vis\\vis_skull"); 
        }

        public override void Update(PlatformerLevel_IAIS pl, GameTime gameTime)
        {
            // Starting at 1, counter reaches 0 or below after about 334 updates, when alldone is
            // set. size grows about 7.2 times over the first 100 updates.
            counter -= counterdown;

            size *= 1.02f;

            if (counter <= 0)
            {
                alldone = true;
            }

            base.Update(gameTime);
        }

        public override void Draw(PlatformerLevel_IAIS pl, GameTime gameTime)
        {
            // The rectangle spans from pos - size across size * 2, centred on (640, 360), and
            // starts at 1280 by 720.
            calnoNor.alphaBatch.Draw(bg, calnoNor.screenRectangle((pos - size), (size*2)), Color.White * (1 - counter));

            base.Draw(gameTime);
        }

    }
}
