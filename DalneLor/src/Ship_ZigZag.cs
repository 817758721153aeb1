/*
 * Drives an enemy ship that loops a small square at its start and, after a random count of returns
 * there, dives along a zigzag and comes back. The constructor fills two movesets; Update swaps
 * them whenever pos equals startpos, keeping currentmoveset and dropdelay as state, and compares
 * the move before and after base.Update to pick an animation frame set.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using BelvoMex;
using BelvoMex.Game2D;

namespace DalneLor
{
    public class Ship_ZigZag : EnemyShip
    {
        /// <summary>
        /// Drops by one per visit to startpos while circling; at 3 the ship dives on the third
        /// visit.
        /// </summary>
        int dropdelay;
        int currentmoveset;
        Vector2 oldmove;

        public Ship_ZigZag(CalnoNorGame game, GameObj2D GameObj2D, Vector2 pos, int diff, Random rn)
            : base(game, GameObj2D, pos, diff, rn)
        {
            oldmove = Vector2.Zero;

            base.addAnimationFrameSet(new Vector2(4, 0), new Vector2(4, 0), 1, 0);//still
            base.addAnimationFrameSet(new Vector2(12, 0), new Vector2(16,0), 1, 0);//up right
            base.addAnimationFrameSet(new Vector2(0, 0), new Vector2(8, 0), 1, 0);//right
            base.addAnimationFrameSet(new Vector2(8, 0), new Vector2(16, 0), 1, 0);//down right
            base.addAnimationFrameSet(new Vector2(8, 0), new Vector2(12, 0), 1, 0);//down
            base.addAnimationFrameSet(new Vector2(0, 0), new Vector2(4, 0), 1, 0);//down left
            base.addAnimationFrameSet(new Vector2(4, 0), new Vector2(8, 0), 1, 0);//left


            base.setAnimationFrameSet(1);

                moveset = new List<List<Vector2>>();
                movetoset = new List<List<Vector2>>();
                

                moveset.Add(new List<Vector2>());
                movetoset.Add(new List<Vector2>());
                // Step vectors paired with targets trace the square (0,0), (48,0), (48,48),
                // (0,48), (0,0), ending where the lap began.
                addMove(0, .5f, 0);
                addMoveTo(0, 48, 0);
                addMove(0, 0, .5f);
                addMoveTo(0, 48, 48);
                addMove(0, -.5f, 0);
                addMoveTo(0, 0, 48);
                addMove(0, 0, -.5f);
                addMoveTo(0, 0, 0);        

                moveset.Add(new List<Vector2>());
                movetoset.Add(new List<Vector2>());
                addMove(1, 1, 1);
                addMoveTo(1, 128, 128);
                addMove(1, -1, 1);
                addMoveTo(1,-128, 384);
                addMove(1, 1, 1);
                addMoveTo(1, 128, 640);
                addMove(1, -1, 1);
                addMoveTo(1, 0, 768);
                // After four diagonal legs take y to 768, this single vector of -1168 spans the
                // full distance to -400 (768 - 1168 = -400); the last leg then returns to 0 in
                // steps of 1.
                addMove(1, 0, -1168);
                addMoveTo(1, 0, -400);
                addMove(1, 0, 1);
                addMoveTo(1, 0, 0);

                currentmoveset = 0;
                base.setMoveSet(0);

                setDropDelay();
        }

        public sealed override void Update()
        {
            // Both movesets end at offset (0,0), so reaching startpos ends a lap or a dive; after
            // a dive the delay is drawn anew.
            if (pos == startpos)
            {
                if (currentmoveset == 0)
                {
                    dropdelay--;
                    if (dropdelay < 1)
                    {
                        currentmoveset = 1;
                        base.setMoveSet(1);
                    }
                }
                else
                {
                    currentmoveset = 0;
                    base.setMoveSet(0);
                    setDropDelay();
                }
            }
            if (!destroying)
            {
                oldmove = move[movenum];
            }
            base.Update();
            


            if (!destroying)
            {
                // Only a change in the sign of X changes the frame set: (1,1) then (-1,1) picks
                // set 3, and (-1,1) then (0,-1168) picks set 5.
                if (move[movenum].X == 0)
                {
                    if (oldmove.X < 0) base.setAnimationFrameSet(5);
                    if (oldmove.X > 0) base.setAnimationFrameSet(6);
                }
                if (move[movenum].X > 0)
                {
                    if (oldmove.X < 0) base.setAnimationFrameSet(4);
                    if (oldmove.X == 0) base.setAnimationFrameSet(2);
                }
                if (move[movenum].X < 0)
                {
                    if (oldmove.X > 0) base.setAnimationFrameSet(3);
                    if (oldmove.X == 0) base.setAnimationFrameSet(7);
                }
            }
        }

        void setDropDelay()
        {
            dropdelay = rn.Next(1,5);
        }
    }
}
