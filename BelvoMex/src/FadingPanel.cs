using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace BelvoMex
{
	public class FadingPanel : XDrawableGameComponent
	{
		public float alpha;
		private float baseAlpha;
        private float alphaPlus;
        private Texture2D tex;
        private Vector2 pos;
		private Vector2 size;
        private Vector2 moveOffset;
        public Vector2 moveOffsetCurrent;
		
		public bool ready;
        public bool done;

		public FadingPanel(CalnoNorGame game, Texture2D tex, float x, float y, float width, float height, float alpha, float alphaPlus)
            : base(game)
		{
			this.tex = tex;
            pos.X = x;
            pos.Y = y;
            size.X = width;
            size.Y = height;
			this.alpha = alpha;
			this.baseAlpha = alpha;
			this.alphaPlus = alphaPlus;
            // Without a slide offset the panel fades in place.
            moveOffset = new Vector2(0, 0);
		}

        public FadingPanel(CalnoNorGame game, Texture2D tex, float x, float y, float width, float height, float percent, float percentPlus, Vector2 moveOffset)
            : base(game)
        {
            this.tex = tex;
            pos.X = x;
            pos.Y = y;
            size.X = width;
            size.Y = height;
            this.alpha = percent;
            this.baseAlpha = percent;
            this.alphaPlus = percentPlus;
            this.moveOffset = moveOffset;
            moveOffsetCurrent = moveOffset;
        }
		
		/// <summary>
		///Use put in update
		///if the panel is still fading this will fade and return false
		///if the panel is done fading theis will return true 
		/// </summary>
		/// <param name="moveWhileFading"></param>
		public bool Draw(bool moveWhileFading)
		{
            // While Exiting is set, the panel fades back out toward its starting alpha instead of
            // fading in.
            if (Exiting) return DrawOut(moveWhileFading);
            Exited = false;
            ready = false;
            done = false;
            // Alpha is clamped at 1 and that frame is still drawn; the panel reports done from
            // then on.
            if (alpha >= 1)
            {
                alpha = 1;
                ready = true;
                done = true;
            }
            calnoNor.alphaBatch.Draw(tex, calnoNor.screenRectangleForcedSize(pos + moveOffsetCurrent, size), Color.White * alpha);
            if (!done)
            {
                if (moveWhileFading)
                {
                    // Sliding moves by alphaPlus of the offset each frame, so starting at alpha 0
                    // the panel covers the full offset just as it becomes opaque.
                    moveOffsetCurrent -= moveOffset * alphaPlus;
                }
                alpha += alphaPlus;
            }
            return done;
		}




        /// <summary>
        ///Use put in update
        ///if the panel is still fading this will fade and return false
        ///if the panel is done fading theis will return true 
        /// </summary>
        /// <param name="moveWhileFading"></param>
        public bool DrawOut(bool moveWhileFading)
        {
            Exited = false;
            ready = false;
            done = false;
            // Fading out stops at the starting alpha, not at zero, and clears Exiting so the next
            // call fades in again.
            if (alpha <= baseAlpha)
            {
                alpha = baseAlpha;
                Exiting = false;

                Exited = true;
                done = true;
            }
            calnoNor.alphaBatch.Draw(tex, calnoNor.screenRectangleForcedSize(pos + moveOffsetCurrent, size), Color.White * alpha);
            if (!done)
            {
                if (moveWhileFading)
                {
                    // Sliding out reverses the fade-in slide, returning the panel to its starting
                    // offset as alpha returns to its base.
                    moveOffsetCurrent += moveOffset * alphaPlus;
                }
                alpha -= alphaPlus;
            }
            return done;
        }



    }
}
