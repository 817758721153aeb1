/*
 * An enemy ship with two movement sets kept in parallel lists: each addMove step has a matching
 * addMoveTo target. Set 0 is a four-step loop whose last target is (0, 0). Set 1 is the
 * drop-and-return run, which also ends on (0, 0). Whenever the ship is exactly at startpos, Update
 * either counts down a random delay of 1 to 4 while in set 0 and then switches to set 1, or, after
 * set 1, returns to set 0 with a new delay.
 */
namespace DalneLor
{
    #region Using Statements
    using System;
    using System.Collections.Generic;
    using Microsoft.Xna.Framework;
    using Microsoft.Xna.Framework.Audio;
    using Microsoft.Xna.Framework.Graphics;
    using Microsoft.Xna.Framework.Input;
    using Microsoft.Xna.Framework.Media;
    using Microsoft.Xna.Framework.Storage;
    using BelvoMex.Game2D;
    using BelvoMex.Game2D.Platformer;
    using BelvoMex;
    #endregion

    //minion ship that drops down stops at bottom and moves around
    public class Ship_Dropper : EnemyShip
    {
        /// <summary>
        /// Remaining arrivals at startpos during set 0 before the ship switches to the drop set.
        /// </summary>
        int dropdelay;
        /// <summary>
        /// Records which set was last given to setMoveSet, since Update decides between them with
        /// it.
        /// </summary>
        int currentmoveset;

        public Ship_Dropper(CalnoNorGame game, GameObj2D GameObj2D, Vector2 pos, int diff, Random rn)
            : base(game, GameObj2D, pos, diff, rn)
        {
            // Fresh lists replace any base ones; each set's sublist must be added before addMove
            // or addMoveTo use that index.
            moveset = new List<List<Vector2>>();
            movetoset = new List<List<Vector2>>();
            moveset.Add(new List<Vector2> { });
            movetoset.Add(new List<Vector2> { });
            addMove(0, 0.5f, 0f);
            addMoveTo(0, 48f, 0f);
            addMove(0, 0f, 0.5f);
            addMoveTo(0, 48f, 48f);
            addMove(0, -0.5f, 0f);
            addMoveTo(0, 0f, 48f);
            addMove(0, 0f, -0.5f);
            addMoveTo(0, 0f, 0f);
            moveset.Add(new List<Vector2> { });
            movetoset.Add(new List<Vector2> { });
            //the dropping to the bottom and back up
            float[] s = new float[] { -1f, -2f, 0f, 8f, 1302f, -804f, -8f, 0f };
            float[] d = new float[] { -22f, -44f, -22f, 804f, 1280f, 0f, 0f, 0f };
            // s and d are read as x,y pairs, so both must have the same even length; here they
            // give four steps.
            for (int i = 0; i < s.Length; i += 2)
            {
                addMove(1, s[i], s[i + 1]);
                addMoveTo(1, d[i], d[i + 1]);
            }
            currentmoveset = 0;
            setMoveSet(0);
            setDropDelay();
        }

        public sealed override void Update()
        {
            // Vector2 equality is exact, so switching happens only on the frame the ship lands
            // exactly on startpos.
            if (this.pos == startpos)
            {
                if (this.currentmoveset == 0)
                {
                    dropdelay--;
                    // With a delay of 3, the third counted arrival at startpos starts the drop.
                    if (dropdelay < 1)
                    {
                        currentmoveset = 1;
                        setMoveSet(1);
                    }
                }
                else
                {
                    // Back at start after a drop: resume the loop and pick a new delay.
                    currentmoveset = 0;
                    setMoveSet(0);
                    setDropDelay();
                }
            }
            base.Update();
        }

        void setDropDelay()
        {
            // The upper bound of Random.Next is exclusive, so the delay is 1 to 4.
            dropdelay = rn.Next(1, 5);
        }
    }
}
