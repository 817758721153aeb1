/*
 * Moves a platformer element each frame under its own gravity and horizontal speed, then pushes it
 * back out of any solid element it overlaps. Update saves the previous position in oldpos, applies
 * dropSpeed and MoveX, speeds up the fall and wraps the X coordinate around the playfield.
 * RockTheGravity then compares against oldpos to tell whether an overlap came from the vertical or
 * the horizontal move, so it depends on an Update having run first. Landings, ceiling hits and
 * bounces all change dropSpeed, which the next Update uses.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input.Touch;
using BelvoMex.Game2D;

namespace BelvoMex.Game2D.Platformer
{
    public class PlatformerMovingElement : PlatformerWorldElement
    {
        public float MoveX;

        /// <summary>
        /// When above zero, a fall onto a solid element faster than bounce + 1 becomes an upward
        /// rebound at speed bounce instead of a landing.
        /// </summary>
        public float bounce;

        /// <summary>
        /// Position before the latest Update's move; RockTheGravity compares against it to find the
        /// direction of each collision.
        /// </summary>
        public Vector2 oldpos;

        public float initialDropSpeed;
        /// <summary>
        /// Vertical speed added to pos.Y each Update, where negative values move up; with the
        /// defaults it grows by gravity from 1 to the cap of 16 in 30 updates.
        /// </summary>
        public float dropSpeed;
        public float gravity;
        public float terminalDropSpeed;

        /// <summary>
        /// A jump sets dropSpeed to -jumpStrength, so at gravity 0.5 the default of 14 takes 28
        /// updates to slow to zero.
        /// </summary>
        public float jumpStrength;

        /// <summary>
        /// Set when a fall is stopped by a solid element; this class does not clear it.
        /// </summary>
        public bool landed;
        public bool hitCeiling;

        public PlatformerMovingElement(CalnoNorGame game, GameObj2D gameObj, Vector2 pos)
            : base(game, gameObj, pos)
        {
            this.oldpos = pos;
            this.initialDropSpeed = 1;
            this.dropSpeed = 1;
            this.gravity = 0.5f;
            this.terminalDropSpeed = 16;
            this.jumpStrength = 14;
        }

        /// <summary>
        /// Sets the same defaults as the other constructor.
        /// </summary>
        public PlatformerMovingElement(CalnoNorGame game, GameObj2D gameObj, Vector2 pos, Random rn)
            : base(game, gameObj, pos)
        {
            this.oldpos = pos;
            this.initialDropSpeed = 1;
            this.dropSpeed = 1;
            this.gravity = 0.5f;
            this.terminalDropSpeed = 16;
            this.jumpStrength = 14;
        }

        /// <summary>
        /// Checks the first els entries of el for enabled, non-destroying elements that overlap
        /// this one. It returns the first nonzero colResult found, or 0 if there is none, with that
        /// element's index in elnum. It also resolves each overlap with a solid element.
        /// </summary>
        public override int RockTheGravity(PlatformerWorldElement[] el, int els, out int elnum)
        {
            hitCeiling = false;
            int returnValue = 0;
            elnum = 0;
            if (Enabled)
            {
                for (int g = 0; g < els; g++)
                {
                    PlatformerWorldElement other = el[g];
                    if (other.Enabled && other != this && !other.destroying && other.collidedSquare(this))
                    {
                        if (other.gameObj2D.colResult != 0 && returnValue == 0)
                        {
                            // A colResult of -777 is reported only while the other element is
                            // Visible.
                            if (other.gameObj2D.colResult != -777 || other.Visible)
                            {
                                returnValue = other.gameObj2D.colResult;
                                elnum = g;
                            }
                        }

                        // Elements whose collision type is none only report their colResult;
                        // CollisionType2D.Solid equals none, so such elements are passed through.
                        if (other.collisionType != CollisionType2D.none)
                        {
                            // playerOnly elements block only the player.
                            if (other.collisionAffects != CollisionAffects.playerOnly || this is PlatformerPlayer)
                            {
                                // If setting Y back to its old value clears the overlap, the
                                // vertical move caused it.
                                if (!other.collidedSquare(new Vector2(pos.X, oldpos.Y), gameObj2D.size))
                                {
                                    //Collided Vertically
                                    //The falling thing
                                    if (pos.Y > oldpos.Y)
                                    {
                                        // Falling, so the element is placed on top of the other
                                        // one.
                                        pos.Y = other.pos.Y - (gameObj2D.size.Y);
                                        //bounce off head (STOMP ON HEAD!!! ROAR!!!)
                                        if (bounce > 0 && dropSpeed > bounce + 1)
                                        {
                                            dropSpeed = -bounce;
                                        }
                                        else
                                        {
                                            landed = true;
                                            stopDropping();
                                            pos.X += other.conveyor;
                                        }
                                    }
                                    else
                                    {
                                        // Rising, so the element sits just below the other one and
                                        // its fall restarts from initialDropSpeed.
                                        pos.Y = other.pos.Y + (other.gameObj2D.size.Y);
                                        hitCeiling = true;
                                        stopDropping();
                                    }
                                }
                                else if (!other.collidedSquare(new Vector2(oldpos.X, pos.Y), gameObj2D.size))
                                {
                                    //Collided Horizontally
                                    if (pos.X > oldpos.X)
                                    {
                                        // Only the horizontal move caused the overlap, so the
                                        // element stands flush against the side it moved into.
                                        pos.X = other.pos.X - (gameObj2D.size.X);
                                    }
                                    else
                                    {
                                        pos.X = other.pos.X + (other.gameObj2D.size.X);
                                    }
                                }
                                else
                                {
                                    //Collided assuming downward
                                    pos.Y = other.pos.Y - (gameObj2D.size.Y);
                                    // The overlap needs both moves, as at a corner, so it is
                                    // treated as a landing on top.
                                    landed = true;
                                    stopDropping();
                                    // Carried sideways by the conveyor value of the element it
                                    // stands on, as in the vertical landing above.
                                    pos.X += other.conveyor;
                                }
                            }
                        }
                    }
                }
            }
            return returnValue;
        }

        /// <summary>
        /// Resets the fall speed so the next fall starts slowly again.
        /// </summary>
        public void stopDropping()
        {
            dropSpeed = initialDropSpeed;
        }

        public override void Update()
        {
            if (Enabled)
            {
                // Saved before moving so RockTheGravity can undo one axis at a time.
                oldpos = pos;

                pos.Y += dropSpeed;
                pos.X += MoveX;

                // Gravity is added after the move, so each frame moves by the speed left from the
                // previous frame.
                dropSpeed += gravity;
                if (dropSpeed > terminalDropSpeed)
                {
                    dropSpeed = terminalDropSpeed;
                }
                //World wrap
                if (pos.X < 32f - gameObj2D.size.X) { pos.X += 1216f + gameObj2D.size.X; }
                else if (pos.X > 1247f) { pos.X -= 1216f + gameObj2D.size.X; }
                
                // X has been wrapped by this point: for an element 32 wide, a pos.X of -1 (below
                // 32 - 32) becomes -1 + 1248 = 1247, and values above 1247 move back by the same
                // amount.
                base.Update();
            }
        }
    }
}
