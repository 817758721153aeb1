/*
 * A DrawableGameComponent base that adds Exiting and Exited flags, show, hide and pause helpers
 * built on Enabled and Visible, and text-drawing helpers. The text helpers take logical
 * coordinates, multiply them by screenScalerLogicalToPhysical, and use its X component as the font
 * scale. The overloads without a position draw in mainFont and white at textpos, then move it down
 * 25 for the next line.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace BelvoMex
{
    public class XDrawableGameComponent : Microsoft.Xna.Framework.DrawableGameComponent
    {
        /// <summary>
        /// Exiting marks an exit in progress and Exited a finished one; Show clears both.
        /// </summary>
        public bool Exiting, Exited;
        protected CalnoNorGame calnoNor;
        protected int textspacing;
        /// <summary>
        /// The cursor for the text helpers that take no position; Initialize sets it to (30,30).
        /// </summary>
        protected Vector2 textpos;


        public XDrawableGameComponent(CalnoNorGame game)
            : base(game)
        {
            calnoNor = game;
        }
        public override void Initialize()
        {
            textpos = new Vector2(30, 30);
            textspacing = 25;

            base.Initialize();
        }
        public virtual void Hide()
        {
            Enabled = false;
            Visible = false;
        }
        /// <summary>
        /// Hides drawing only; Update keeps running because Enabled is unchanged.
        /// </summary>
        public virtual void Cloak()
        {
            Visible = false;
        }
        public virtual void Show()
        {
            Exiting = false;
            Exited = false;
            Enabled = true;
            Visible = true;
        }
        /// <summary>
        /// Stops Update while drawing continues.
        /// </summary>
        public virtual void Pause()
        {
            Enabled = false;
        }
        public virtual void resume()
        {
            Enabled = true;
        }
        /// <summary>
        /// The default exit is immediate: both Update and Draw stop at once. Subclasses such as
        /// Scene2D override it to delay the exit.
        /// </summary>
        public virtual void Exit()
        {
            Exiting = false;
            Exited = true;
            Enabled = false;
            Visible = false;
        }

        protected void drawString(string txt)
        {
            calnoNor.alphaBatch.DrawString(calnoNor.mainFont, txt,
                textpos * calnoNor.screenScalerLogicalToPhysical,
                Color.White, 0,
                Vector2.Zero, calnoNor.screenScalerLogicalToPhysical.X,
                SpriteEffects.None, 0);
            textpos.Y += 25;
        }
        protected void centerString(string txt)
        {
            // Subtracts half the unscaled measured width. Text 100 wide at textpos.X 640 starts at
            // 590 logical.
            calnoNor.alphaBatch.DrawString(calnoNor.mainFont, txt,
                new Vector2(textpos.X - calnoNor.mainFont.MeasureString(txt).X / 2, textpos.Y) * calnoNor.screenScalerLogicalToPhysical,
                Color.White, 0,
                Vector2.Zero, calnoNor.screenScalerLogicalToPhysical.X,
                SpriteEffects.None, 0);
            textpos.Y += 25;
        }
        protected void rightString(string txt)
        {
            // Subtracts the full width, so the text ends at textpos.X.
            calnoNor.alphaBatch.DrawString(calnoNor.mainFont, txt,
                new Vector2(textpos.X - calnoNor.mainFont.MeasureString(txt).X, textpos.Y) * calnoNor.screenScalerLogicalToPhysical,
                Color.White, 0,
                Vector2.Zero, calnoNor.screenScalerLogicalToPhysical.X,
                SpriteEffects.None, 0);
            textpos.Y += 25;
        }
        /// <summary>
        /// The overloads that take a position leave textpos unchanged.
        /// </summary>
        protected void drawString(SpriteFont font, string txt, Vector2 pos, Color color)
        {
            calnoNor.alphaBatch.DrawString(font, txt,
                pos * calnoNor.screenScalerLogicalToPhysical,
                color, 0,
                Vector2.Zero, calnoNor.screenScalerLogicalToPhysical.X,
                SpriteEffects.None, 0);
        }
        protected void centerString(SpriteFont font, string txt, Vector2 center, Color color)
        {
            calnoNor.alphaBatch.DrawString(font, txt,
                new Vector2(center.X - font.MeasureString(txt).X / 2, center.Y) * calnoNor.screenScalerLogicalToPhysical,
                color, 0,
                Vector2.Zero, calnoNor.screenScalerLogicalToPhysical.X,
                SpriteEffects.None, 0);
        }
        protected void rightString(SpriteFont font, string txt, Vector2 right, Color color)
        {
            calnoNor.alphaBatch.DrawString(font, txt,
                new Vector2(right.X - font.MeasureString(txt).X, right.Y) * calnoNor.screenScalerLogicalToPhysical,
                color, 0,
                Vector2.Zero, calnoNor.screenScalerLogicalToPhysical.X,
                SpriteEffects.None, 0);
        }

    }
}
