/*
 * Draws a texture that grows out from a fixed center point while its opacity rises, and shrinks
 * back while fading out. Each Draw call is one frame: it draws at the current alpha, steps alpha
 * by alphaPlus, and returns true once alpha has reached 1. After Exit, Draw hands off to DrawOut,
 * which steps alpha down to its starting value and then clears Exiting and sets Exited. Reset puts
 * alpha back to the start without drawing.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace BelvoMex
{
    public class ExpandingPanel : XDrawableGameComponent
    {
        /// <summary>
        /// The starting alpha, which both Reset and DrawOut return to.
        /// </summary>
        private float baseAlpha;
        private float alpha;
        private float alphaPlus;
        private Vector2 pos;
        private Vector2 size;
        private Vector2 center;
        private Texture2D tex;
        public bool ready;
        public bool done;

        public ExpandingPanel(CalnoNorGame game, Texture2D tex, float x, float y, float width, float height, float percent, float percentPlus) :
            base(game)
        {
            this.tex = tex;
            pos.X = x; pos.Y = y;
            size.X = width; size.Y = height;
            baseAlpha = percent; alpha = percent; alphaPlus = percentPlus;
            // The center stays fixed, so the drawn rectangle scales around it. For example, a
            // width of 200 at alpha 0.5 gives a rectangle 100 wide that starts 50 to the left of
            // center.
            center.X = x+width/2; center.Y = y+height/2;
        }
        public ExpandingPanel(CalnoNorGame game, Texture2D tex, float percent, float percentPlus) :
            base(game)
        {
            this.tex = tex;
            // Centers the texture on the 1280x720 logical screen; >>1 halves the size, so a
            // texture 400 wide starts at x = 640 - 200 = 440.
            pos.X = 640-(tex.Width>>1);
            pos.Y = 360-(tex.Height>>1);
            size.X = tex.Width;
            size.Y = tex.Height;
            baseAlpha = percent;
            alpha = percent;
            alphaPlus = percentPlus;
            center.X = 640; center.Y = 360;
        }
        public void Reset()
        {
            alpha = baseAlpha;
        }

        public override void Exit()
        {
            Exiting = true;
        }

        public bool Draw()
        {
            if (Exiting) { 
                return DrawOut();
            } else {
                Exited = false;
                ready = false;
                done = false;
                // Clamping before the draw makes the final frame draw at exactly full size and
                // opacity. Alpha still grows past 1 after this, but the next call clamps it again.
                if (alpha >= 1) {
                    alpha = 1;
                    ready = true;
                    done = true;
                }

                // Both size and opacity follow alpha. With alpha 0.25 and size 400x200, the
                // rectangle is 100x50 at center minus (50,25), drawn at quarter opacity.
                calnoNor.alphaBatch.Draw(tex, calnoNor.screenRectangleForcedSize(center - size * 0.5f * alpha, size * alpha), Color.White * alpha);
                alpha += alphaPlus;
                return done;
            }
        }

        public bool DrawOut()
        {
            Exited = false;
            ready = false;
            done = false;

            {
                // Once alpha falls to its starting value, the exit ends. Because Exiting is
                // cleared here, the next Draw call takes the grow path again.
                if (alpha <= baseAlpha)
                {
                    alpha = baseAlpha;
                    Exiting = false;
                    Exited = true;
                    done = true;
                }

                calnoNor.alphaBatch.Draw(tex, calnoNor.screenRectangleForcedSize(center - size * 0.5f * alpha, size * alpha), Color.White * alpha);
                alpha -= alphaPlus;
                return done;
            }
        }
    }
}
