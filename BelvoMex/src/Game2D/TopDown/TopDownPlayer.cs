/*
 * Player steered by a gamepad. Update first moves pos by last frame's moveSpeed, then eases
 * moveSpeed toward the left stick's target. It also turns rot toward the right stick, or toward
 * the left stick when the right one is idle, and swings two feet along the direction of motion.
 * Draw renders both feet, mirrored about the body, before the body itself. Update checks no
 * collisions; that is left to rockThePhysics from the base class.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace BelvoMex.Game2D.TopDown
{
    public class TopDownPlayer : TopDownMovingElement
    {
        public Texture2D footTex;
        public Vector2 footPos;
        public float footStride;
        public float footStrideDirection;

        public TopDownPlayer(CalnoNorGame game, GameObj2D gameObj2D) : base(game, gameObj2D)
        {
            this.footTex = game.Content.Load<Texture2D>("WorldElements\\Foot");
            this.footPos = Vector2.Zero;
            this.footStride = 0;
        }

        public void Update(GpadState gps)
        {
            // Uses the speed from the previous frame, before it is changed below.
            pos += moveSpeed;

            moveTargetSpeed.X = gps.ThumbStickLeft.X * moveTopSpeed;
            // Negated because stick up is positive while screen Y grows downward.
            moveTargetSpeed.Y = -gps.ThumbStickLeft.Y * moveTopSpeed;

            // Steps by moveAcceleration and clamps so the speed never overshoots. With
            // acceleration 0.5, speed 0 and target 1.2, the speed goes 0.5, 1.0, then 1.5 clamped
            // to 1.2; after that the opposite test on the same axis is false.
            if (moveTargetSpeed.X < moveSpeed.X)
            {
                moveSpeed.X -= moveAcceleration;
                if (moveTargetSpeed.X > moveSpeed.X)
                    moveSpeed.X = moveTargetSpeed.X;
            }

            if (moveTargetSpeed.X > moveSpeed.X)
            {
                moveSpeed.X += moveAcceleration;
                if (moveTargetSpeed.X < moveSpeed.X)
                    moveSpeed.X = moveTargetSpeed.X;
            }

            if (moveTargetSpeed.Y < moveSpeed.Y)
            {
                moveSpeed.Y -= moveAcceleration;
                if (moveTargetSpeed.Y > moveSpeed.Y)
                    moveSpeed.Y = moveTargetSpeed.Y;
            }

            if (moveTargetSpeed.Y > moveSpeed.Y)
            {
                moveSpeed.Y += moveAcceleration;
                if (moveTargetSpeed.Y < moveSpeed.Y)
                    moveSpeed.Y = moveTargetSpeed.Y;
            }

            {
                float newRot = rot;

                if (gps.ThumbStickRight == Vector2.Zero)
                {
                    if (gps.ThumbStickLeft != Vector2.Zero)
                        newRot = calnoNor.AngleFromVector(new Vector2(gps.ThumbStickLeft.Y, gps.ThumbStickLeft.X));
                }
                else
                    newRot = calnoNor.AngleFromVector(new Vector2(gps.ThumbStickRight.Y, gps.ThumbStickRight.X));

                // Near ±π the two angles are on opposite sides of the wrap. With rot 3.0 and
                // newRot -3.0, averaging would give 0 and swing the long way round, so the new
                // angle is taken directly.
                if ((rot > 2 && newRot < -2) || (newRot > 2 && rot < -2))
                    rot = newRot;
                else
                    rot += (newRot - rot) * 0.5f;


                // Letting go of the stick puts the feet back at rest and restarts the stride going
                // forward.
                if (gps.ThumbStickLeft == Vector2.Zero)
                {
                    footStride = 0;
                    footStrideDirection = 0.1f;
                }
                else
                {
                    // Oscillates between about -1 and 1 in steps of 0.1: 10 frames from rest to
                    // the front, then 20 frames to the back, and so on.
                    footStride += footStrideDirection;
                    if (footStride >= 1.0f)
                        footStrideDirection = -0.1f;
                    if (footStride <= -1.0f)
                        footStrideDirection = 0.1f;
                }

                // Both feet sit 14 pixels from the centre in the facing direction, plus a swing
                // along the stick of up to 16 pixels scaled by how far the stick is pushed.
                footPos = new Vector2((float)Math.Cos(rot) * 14, (float)Math.Sin(rot) * 14);
                footPos += new Vector2(gps.ThumbStickLeft.X * footStride * 16, gps.ThumbStickLeft.Y * footStride * -16);
            }
            
        }

        public override void Draw(Vector2 cam)
        {
            // One foot is at +footPos and the other at -footPos; base.Draw comes last so the body
            // is drawn over the feet.
            calnoNor.alphaBatch.Draw(footTex, calnoNor.screenRectangle(cam + pos + footPos + new Vector2(24, 24), footTex), Color.White);
            calnoNor.alphaBatch.Draw(footTex, calnoNor.screenRectangle(cam + pos - footPos + new Vector2(24, 24), footTex), Color.White);
            base.Draw(cam);
        }
    }
}
