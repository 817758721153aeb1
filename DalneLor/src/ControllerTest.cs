/*
 * A level scene with no load screen that shows the raw state of the first player's gamepad. Each
 * frame, Update stores that state and Draw prints every button, D-pad direction, stick and trigger
 * value as its own line of text. The list starts at (30, 30).
 */
namespace DalneLor
{
    #region Using Statements
    using Microsoft.Xna.Framework;
    using Microsoft.Xna.Framework.Audio;
    using Microsoft.Xna.Framework.Graphics;
    using Microsoft.Xna.Framework.Input;
    using Microsoft.Xna.Framework.Media;
    using BelvoMex.Game2D;
    using BelvoMex.Game2D.Platformer;
    using BelvoMex;
    #endregion

    public class ControllerTest : PlayLevel2D
    {
        /// <summary>
        /// The latest gamepad snapshot, replaced in every Update and read by the following Draw.
        /// </summary>
        GpadState gps;

        public ControllerTest(CalnoNorGame game)
            : base(game, null)
        {
            gps = new GpadState();
        }

        protected override void LoadContent()
        {
            base.LoadContent();
        }

        public override void Initialize()
        {
            base.Initialize();
        }

        public override void Update(GameTime gameTime)
        {
            // Only player 0's pad is read; other players' controllers are not shown.
            gps = calnoNor.player[0].gpad.GetState();
            base.Update(gameTime);
        }

        public override void Draw(GameTime gameTime)
        {
            // Resetting textpos on every frame starts the list at the same point instead of
            // carrying on from the previous frame's last line.
            textpos = new Vector2(30, 30);
            this.drawString("A " + gps.A);
            this.drawString("B " + gps.B);
            this.drawString("X " + gps.X);
            this.drawString("Y " + gps.Y);
            this.drawString("Start " + gps.Start);
            this.drawString("Back " + gps.Back);
            this.drawString("DPadDown " + gps.DPadDown);
            this.drawString("DPadLeft " + gps.DPadLeft);
            this.drawString("DPadRight " + gps.DPadRight);
            this.drawString("DPadUp " + gps.DPadUp);
            this.drawString("LeftShoulder " + gps.LeftShoulder);
            this.drawString("LeftStick " + gps.LeftStick);
            this.drawString("RightShoulder " + gps.RightShoulder);
            this.drawString("RightStick " + gps.RightStick);
            this.drawString("ThumbStickLeft " + gps.ThumbStickLeft);
            this.drawString("ThumbStickRight " + gps.ThumbStickRight);
            this.drawString("TriggerLeft " + gps.TriggerLeft);
            this.drawString("TriggerRight " + gps.TriggerRight);
            // The base scene draws after the text lines have been queued.
            base.Draw(gameTime);
        }
    }
}
