using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using BelvoMex;

namespace DalneLor.Visualizations
{
    /// <summary>
    /// A message: its bg texture is shown at the centre of the screen, fading in over 20 updates,
    /// held for 60 and fading out over 20; then it is all done and draws nothing.
    /// </summary>
    public class messageVis : Vis
    {
        protected Texture2D bg;
        protected int frame;

        public messageVis(CalnoNorGame game)
            : base(game)
        {
            alldone = false;
        }

        protected float alpha
        {
            get { return MathHelper.Clamp(System.Math.Min(frame, 100 - frame) / 20f, 0f, 1f); }
        }

        public override void Update(PlatformerLevel_IAIS pl, GameTime gameTime)
        {
            if (!alldone)
            {
                frame++;
                alldone = frame >= 100;
            }
            base.Update(pl, gameTime);
        }

        public override void Draw(PlatformerLevel_IAIS pl, GameTime gameTime)
        {
            if (!alldone)
            {
                Vector2 halfSize = new Vector2(bg.Width, bg.Height) * calnoNor.screenScalerTextureToLogical * 0.5f;
                calnoNor.alphaBatch.Draw(bg, calnoNor.screenRectangle(new Vector2(640, 360) - halfSize, bg), Color.White * alpha);
            }
            base.Draw(pl, gameTime);
        }
    }
}
