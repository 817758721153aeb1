/*
 * World element whose colour alpha bounces between 0 and 1 on each Update. A setSpeed of 0 picks a
 * random speed and starting alpha; any other value starts it invisible at that speed.
 */
using System;
using BelvoMex;
using BelvoMex.Game2D;
using BelvoMex.Game2D.Platformer;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace DalneLor
{
    public class PulsingFX : PlatformerWorldElement
    {
        public float alpha, alphadir, alphaspeed;

        public PulsingFX(CalnoNorGame game, GameObj2D GameObj2D, Vector2 pos, Random rn, float setSpeed)
            : base(game, GameObj2D, pos)
        {
            alphadir = 1f;
            if (setSpeed == 0)
            {
                // The speed lies in [0.02, 0.06), so one sweep from 0 to 1 takes about 17 to 50
                // updates.
                alphaspeed = (float)rn.NextDouble() / 25f + 0.02f;
                alpha = (float)rn.NextDouble();
            }
            else
            {
                alphaspeed = setSpeed;
                alpha = 0;
            }
        }

        public override void Update()
        {
            alpha += alphadir * alphaspeed;
            // Clamp and turn around. For example, 0.98 plus 0.05 gives 1.03, which becomes 1 with
            // direction -1.
            if (alpha > 1) { alpha = 1; alphadir = -1; }
            if (alpha < 0) { alpha = 0; alphadir = 1; }
            color = new Color(1, 1, 1, alpha);
            base.Update();
        }

        public override void Draw(Vector2 cam)
        {
            base.Draw(cam);
        }
    }
}
