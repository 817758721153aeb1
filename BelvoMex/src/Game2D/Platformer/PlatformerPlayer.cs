/*
 * Drives a platformer element from gamepad input. The A button starts a jump only while the
 * element is landed and only once per press. The left stick's X axis sets the walk speed and picks
 * the animation frame set, then the inherited movement update runs.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input.Touch;
using BelvoMex.Game2D;
using BelvoMex.Menu;

namespace BelvoMex.Game2D.Platformer
{
    public class PlatformerPlayer : PlatformerMovingElement
    {
        private int walkSpeed;
        /// <summary>
        /// Cleared by a jump and set again once A is seen released, so holding A does not jump
        /// again and again.
        /// </summary>
        public bool jumpButtonReleased;

        public PlatformerPlayer(CalnoNorGame game, GameObj2D GameObj2D, Vector2 pos, int walkSpeed)
            : base(game, GameObj2D, pos)
        {
            this.walkSpeed = walkSpeed;
        }

        public void Update(GpadState gps)
        {
            if (landed)
            {
                if (gps.A == ButtonState.Pressed)
                {
                    if (jumpButtonReleased)
                    {
                        dropSpeed = -jumpStrength;
                        jumpButtonReleased = false;
                    }
                }
                else
                {
                    jumpButtonReleased = true;
                }
            }
            else if (gps.A != ButtonState.Pressed)
            {
                jumpButtonReleased = true;
            }

            // Stick values between -0.2 and 0.2 count as no input.
            if (gps.ThumbStickLeft.X > .2f)
            {
                MoveX = walkSpeed;
                if (landed)
                {
                    setAnimationFrameSet(2);
                }
                else
                {
                    setAnimationFrameSet(4);
                }
            }
            else if (gps.ThumbStickLeft.X < -.2f)
            {
                MoveX = -walkSpeed;
                if (landed)
                {
                    setAnimationFrameSet(1);
                }
                else
                {
                    setAnimationFrameSet(3);
                }
            }
            else
            {
                MoveX = 0f;
                // Standing still turns frame sets 1 and 2 into 3 and 4; sets 3 and above stay as
                // they are.
                if(currentAnimationFrameSet < 3)
                {
                    setAnimationFrameSet(currentAnimationFrameSet + 2);
                }
            }

            // Applies the MoveX and dropSpeed set above.
            base.Update();
        }
    }
}
