/*
 * Diamond pickup effect that adds two twinkling sparkles on top of the PulsingFX glow. Each
 * sparkle keeps its own alpha, which bounces between 0 and 1, and moves to a new random spot each
 * time it fades out. Update advances both sparkles before the base pulse. Draw paints them with
 * the additive batch after the base sprite.
 */
using System;
using BelvoMex;
using BelvoMex.Game2D;
using BelvoMex.Game2D.Platformer;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace DalneLor
{
    public class DiamondFX : PulsingFX
    {
        /// <summary>
        /// The signed speeds flip sign at each end of the fade, and the _abs fields hold the size
        /// to flip back to.
        /// </summary>
        private float salphaspeed, salphaspeed2;
        private float salpha;
        private float salphaspeed_abs;
        private Vector2 spos;
        private float salpha2;
        private float salphaspeed2_abs;
        private Vector2 spos2;
        private Vector2 soffset, soffset2;
        private Color scolor, scolor2;
        private GameObj2D SparkleObj;

        /// <summary>
        /// Passing 0 as setSpeed makes PulsingFX pick a random pulse speed and a random starting
        /// alpha.
        /// </summary>
        public DiamondFX(CalnoNorGame game, GameObj2D GameObj2D, GameObj2D SparkleObj, Vector2 pos, Random rn) : base(game, GameObj2D, pos, rn, 0)
        {
            this.SparkleObj = SparkleObj;
            salpha = (float)rn.NextDouble();
            // The speed lies in [0.1, 0.2), so a full fade from 0 to 1 takes 5 to 10 updates.
            salphaspeed_abs = (float)rn.NextDouble() / 10f + 0.1f;
            salphaspeed = salphaspeed_abs;
            soffset = new Vector2(40, 40);
            // rn.Next(24) gives 0..23, so the first sparkle sits at x 40..63, y 40..55 from pos,
            // and the second at x 44..67.
            spos = new Vector2(rn.Next(24), rn.Next(16)) + soffset;

            salpha2 = (float)rn.NextDouble();
            salphaspeed2_abs = (float)rn.NextDouble() / 10f + 0.1f;
            salphaspeed2 = salphaspeed2_abs;
            soffset2 = new Vector2(44, 40);
            spos2 = new Vector2(rn.Next(24), rn.Next(16)) + soffset2;
        }

        public override sealed void Update()
        {
            salpha += salphaspeed;
            // The fade turns around at full and zero alpha, and the colour follows salpha each
            // update.
            if (salpha > 1) { salpha = 1; salphaspeed = -salphaspeed_abs; }
            // The sparkle only moves when it is invisible. For example, at 0.05 with speed 0.15,
            // alpha goes to -0.1, is clamped to 0, turns upward and gets a new spot.
            if (salpha < 0) { salpha = 0; salphaspeed = salphaspeed_abs; spos = new Vector2(rn.Next(24), rn.Next(16)) + soffset; }
            scolor = new Color(1, 1, 1, salpha);

            salpha2 += salphaspeed2;
            if (salpha2 > 1) { salpha2 = 1; salphaspeed2 = -salphaspeed2_abs; }
            if (salpha2 < 0) { salpha2 = 0; salphaspeed2 = salphaspeed2_abs; spos2 = new Vector2(rn.Next(24), rn.Next(16)) + soffset2; }
            scolor2 = new Color(1, 1, 1, salpha2);
            base.Update();
        }

        public override sealed void Draw(Vector2 cam)
        {
            base.Draw(cam);
            if (Visible)
            {
                // Adding pos - cam makes the sparkles follow the element on screen.
                calnoNor.additiveBatch.Draw(SparkleObj.tex[0], calnoNor.screenRectangle(pos - cam + spos, SparkleObj.tex[0]), null, scolor);
                calnoNor.additiveBatch.Draw(SparkleObj.tex[0], calnoNor.screenRectangle(pos - cam + spos2, SparkleObj.tex[0]), null, scolor2);
            }
        }
    }
}
