/*
 * Adds a velocity and collision response to a 2D element. rockThePhysics measures movement as the
 * difference between pos and oldpos, which the previous call recorded, and undoes only one axis
 * where possible so the element slides along obstacles. pos therefore has to be moved before each
 * call, and the call stores the resolved position for the next one.
 */
using System;
using Microsoft.Xna.Framework;

namespace BelvoMex.Game2D.TopDown
{
    public class TopDownMovingElement : GameElement2D
    {
        public Vector2 moveSpeed;
        public Vector2 moveTargetSpeed;
        public float moveTopSpeed;
        public float moveAcceleration;
        public Vector2 oldpos;

        public TopDownMovingElement(CalnoNorGame game, GameObj2D gameObj2D) : base(game, gameObj2D)
        {
            moveSpeed = new Vector2(0, 0);
            moveTargetSpeed = new Vector2(0, 0);
            moveTopSpeed = 5.0f;
            moveAcceleration = 0.5f;
            pos = new Vector2(0, 0);
            oldpos = pos;
        }

        /// <summary>
        /// Returns the index of the first element overlapped, or -1. If movement is mostly
        /// horizontal (|X| &gt;= |Y|) and restoring the old Y clears the overlap, only Y is undone:
        /// moving (4,1) into a floor keeps the X step. If neither single axis clears it, both are
        /// undone and speed is zeroed.
        /// </summary>
        public int rockThePhysics(GameElement2D[] el, int els)
        {
            int retel = -1;
            for (int i=0; i<els; i++)
            {
                if (collidedSquare(el[i]))
                {
                    // Elements of any collision type count toward the return value, so
                    // non-blocking ones are still reported.
                    if (retel == -1)
                        retel = i;

                    // Later elements are tested against pos as already corrected by earlier ones
                    // in this loop.
                    if (el[i].collisionType != CollisionType2D.none)
                    {                        
                        if ((Math.Abs(moveSpeed.X) >= Math.Abs(moveSpeed.Y)) && (!el[i].collidedSquare(new Vector2(pos.X, oldpos.Y), gameObj2D.size)))
                        {
                            pos.Y = oldpos.Y;
                        }
                        else if ((Math.Abs(moveSpeed.X) <= Math.Abs(moveSpeed.Y)) && (!el[i].collidedSquare(new Vector2(oldpos.X, pos.Y), gameObj2D.size)))
                        {
                            pos.X = oldpos.X;
                        }
                        else
                        {
                            moveSpeed = Vector2.Zero;
                            pos = oldpos;
                        }
                    }
                }
            }

            // Recorded after every element is resolved, so the next call measures movement from
            // this corrected position.
            oldpos = pos;

            return retel;
        }
    }
}
