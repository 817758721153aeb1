using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;

namespace BelvoMex
{
    /// <summary>
    /// One frame of a player's controls. Select is A or Start, Cancel is B or Back, Pause is Start.
    /// </summary>
    public struct GpadState
    {
        public ButtonState A, B, X, Y, Start, Back;
        public ButtonState Select, Cancel, Pause;
        public ButtonState DPadUp, DPadDown, DPadLeft, DPadRight;
        public ButtonState LeftShoulder, RightShoulder, LeftStick, RightStick;
        public Vector2 ThumbStickLeft, ThumbStickRight;
        public float TriggerLeft, TriggerRight;
    }

    /// <summary>
    /// A player's pad: the gamepad at playerIndex and, for player one on the desktop, the keyboard.
    /// Keys: arrows = left stick, Space = A, Escape = B, X = X, Y = Y, Enter = Start, Backspace = Back,
    /// W/A/S/D = DPad, Q/E = shoulders, Z/C = left/right trigger, I/J/K/L = right stick,
    /// F/H = left/right stick click.
    /// </summary>
    public class Gpad
    {
        public PlayerIndex playerIndex;
        public bool rumbleDisabled;

        /// <summary>
        /// Seconds a newly pressed direction waits before it repeats, then the wait between repeats.
        /// </summary>
        const float initialButtonDelay = 0.4f, repeatButtonDelay = 0.1f;

        ButtonPress lastPress;
        float buttonDelay;
        float rumbleTime;

        public Gpad(CalnoNorGame game, PlayerIndex playerIndex)
        {
            this.playerIndex = playerIndex;
            Reset();
        }

        public virtual void Reset()
        {
            lastPress = ButtonPress.None;
            buttonDelay = 0f;
        }

        /// <summary>
        /// Counts down the button repeat delay and stops the rumble when its time is up.
        /// </summary>
        public virtual void Update(CalnoNorGame calnonor, GameTime gameTime)
        {
            float seconds = (float)gameTime.ElapsedGameTime.TotalSeconds;
            buttonDelay -= seconds;
            // A press let go while no menu was reading it counts as new the next time.
            if (CurrentPress(GetState()) != lastPress) { lastPress = ButtonPress.None; }
            if (rumbleTime > 0f)
            {
                rumbleTime -= seconds;
                if (rumbleTime <= 0f) { GamePad.SetVibration(playerIndex, 0f, 0f); }
            }
        }

        public virtual GpadState GetState()
        {
            GamePadState pad = GamePad.GetState(playerIndex);
            KeyboardState keys = playerIndex == PlayerIndex.One ? Keyboard.GetState() : new KeyboardState();
            GpadState gps = new GpadState();

            gps.A = Button(pad.Buttons.A, keys, Keys.Space);
            gps.B = Button(pad.Buttons.B, keys, Keys.Escape);
            gps.X = Button(pad.Buttons.X, keys, Keys.X);
            gps.Y = Button(pad.Buttons.Y, keys, Keys.Y);
            gps.Start = Button(pad.Buttons.Start, keys, Keys.Enter);
            gps.Back = Button(pad.Buttons.Back, keys, Keys.Back);
            gps.DPadUp = Button(pad.DPad.Up, keys, Keys.W);
            gps.DPadDown = Button(pad.DPad.Down, keys, Keys.S);
            gps.DPadLeft = Button(pad.DPad.Left, keys, Keys.A);
            gps.DPadRight = Button(pad.DPad.Right, keys, Keys.D);
            gps.LeftShoulder = Button(pad.Buttons.LeftShoulder, keys, Keys.Q);
            gps.RightShoulder = Button(pad.Buttons.RightShoulder, keys, Keys.E);
            gps.LeftStick = Button(pad.Buttons.LeftStick, keys, Keys.F);
            gps.RightStick = Button(pad.Buttons.RightStick, keys, Keys.H);

            gps.ThumbStickLeft = Stick(pad.ThumbSticks.Left, keys, Keys.Left, Keys.Right, Keys.Down, Keys.Up);
            gps.ThumbStickRight = Stick(pad.ThumbSticks.Right, keys, Keys.J, Keys.L, Keys.K, Keys.I);
            gps.TriggerLeft = keys.IsKeyDown(Keys.Z) ? 1f : pad.Triggers.Left;
            gps.TriggerRight = keys.IsKeyDown(Keys.C) ? 1f : pad.Triggers.Right;

            gps.Select = (gps.A == ButtonState.Pressed || gps.Start == ButtonState.Pressed) ? ButtonState.Pressed : ButtonState.Released;
            gps.Cancel = (gps.B == ButtonState.Pressed || gps.Back == ButtonState.Pressed) ? ButtonState.Pressed : ButtonState.Released;
            gps.Pause = gps.Start;
            return gps;
        }

        static ButtonState Button(ButtonState padButton, KeyboardState keys, Keys key)
        {
            return keys.IsKeyDown(key) ? ButtonState.Pressed : padButton;
        }

        static Vector2 Stick(Vector2 padStick, KeyboardState keys, Keys left, Keys right, Keys down, Keys up)
        {
            Vector2 keyStick = new Vector2((keys.IsKeyDown(right) ? 1f : 0f) - (keys.IsKeyDown(left) ? 1f : 0f),
                (keys.IsKeyDown(up) ? 1f : 0f) - (keys.IsKeyDown(down) ? 1f : 0f));
            return keyStick == Vector2.Zero ? padStick : keyStick;
        }

        /// <summary>
        /// The menu press of this frame. A press is reported once when it starts; a held direction
        /// repeats (when repeatDirections) after the initial delay, and a held button repeats only
        /// when repeatButtons. A press still held from startInitialButtonDelay waits the same way.
        /// </summary>
        public virtual ButtonPress MenuButtonPressed(bool repeatDirections, bool repeatButtons)
        {
            ButtonPress bp = CurrentPress(GetState());
            if (bp != lastPress)
            {
                lastPress = bp;
                buttonDelay = initialButtonDelay;
                return bp;
            }
            bool isDirection = bp == ButtonPress.Up || bp == ButtonPress.Down || bp == ButtonPress.Left || bp == ButtonPress.Right;
            if (bp != ButtonPress.None && buttonDelay <= 0f && (isDirection ? repeatDirections : repeatButtons))
            {
                buttonDelay = repeatButtonDelay;
                return bp;
            }
            return ButtonPress.None;
        }

        static ButtonPress CurrentPress(GpadState gps)
        {
            ButtonPress bp = ButtonPress.None;
            if (gps.Select == ButtonState.Pressed) { bp = ButtonPress.Select; }
            else if (gps.Cancel == ButtonState.Pressed) { bp = ButtonPress.Cancel; }
            else if (gps.X == ButtonState.Pressed) { bp = ButtonPress.X; }
            else if (gps.Y == ButtonState.Pressed) { bp = ButtonPress.Y; }
            else if (gps.DPadUp == ButtonState.Pressed || gps.ThumbStickLeft.Y > .5f) { bp = ButtonPress.Up; }
            else if (gps.DPadDown == ButtonState.Pressed || gps.ThumbStickLeft.Y < -.5f) { bp = ButtonPress.Down; }
            else if (gps.DPadLeft == ButtonState.Pressed || gps.ThumbStickLeft.X < -.5f) { bp = ButtonPress.Left; }
            else if (gps.DPadRight == ButtonState.Pressed || gps.ThumbStickLeft.X > .5f) { bp = ButtonPress.Right; }
            return bp;
        }

        /// <summary>
        /// Treats bp as already pressed, so holding it does not count as a new press.
        /// </summary>
        public virtual void startInitialButtonDelay(ButtonPress bp)
        {
            lastPress = bp;
            buttonDelay = initialButtonDelay;
        }

        /// <summary>
        /// Rumbles both motors at intensity for the given seconds, unless rumble is disabled.
        /// </summary>
        public virtual void HighRumble(float intensity, float seconds)
        {
            if (rumbleDisabled) { return; }
            GamePad.SetVibration(playerIndex, intensity, intensity);
            rumbleTime = seconds;
        }
    }
}
