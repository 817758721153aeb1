/*
 * Enemy ship with two move sets, each built as paired addMove and addMoveTo steps: set 0 runs four
 * segments around a 48-unit square, set 1 a 19-segment swoop scaled by 8. Update switches sets
 * only when the ship is back at startpos, staying in set 0 for 1 to 4 such returns before each
 * swoop.
 */
namespace DalneLor
{
    using Microsoft.Xna.Framework;
    using System;
    using System.Collections.Generic;
    using BelvoMex;
    using BelvoMex.Game2D;
    using BelvoMex.Game2D.Particles;

    public class Ship_Swooper_L : EnemyShip
    {
        private int dropdelay;
        /// <summary>
        /// Tracks which set this class last passed to setMoveSet.
        /// </summary>
        private int currentmoveset;

        public Ship_Swooper_L(CalnoNorGame game, GameObj2D GameObj2D, Vector2 pos, int diff, Random rn) : base(game, GameObj2D, pos, diff, rn)
        {
            this.moveset = new List<List<Vector2>>();
            this.movetoset = new List<List<Vector2>>();
            
            // 0 normal move
            this.moveset.Add(new List<Vector2>());
            this.movetoset.Add(new List<Vector2>());
            
            // The four targets run (48, 0), (48, 48), (0, 48) and back to (0, 0).
            this.addMove(0, 0.5f, 0f);
            this.addMoveTo(0, 48f, 0f);
            this.addMove(0, 0f, 0.5f);
            this.addMoveTo(0, 48f, 48f);
            this.addMove(0, -0.5f, 0f);
            this.addMoveTo(0, 0f, 48f);
            this.addMove(0, 0f, -0.5f);
            this.addMoveTo(0, 0f, 0f);

            // 1 swoop attack
            this.moveset.Add(new List<Vector2>());
            this.movetoset.Add(new List<Vector2>());

            float[] s = new float[] { -1f, 2f, -2f, 2f, -1f, 2f, 0f, 2f, 1f, 2f, 2f, 2f, 2f, -1f, 0f, -2f, -2f, -2f, -2f, 0f, -2f, 2f, 0f, 2f, 1f, 2f, 2f, 2f, 2f, 0f, 2f, -2f, 0f, -2f, -1f, -2f, -2f, -2f };
            float[] d = new float[] { -8f, 16f, -16f, 24f, -24f, 40f, -24f, 56f, -16f, 72f, -8f, 80f, 8f, 72f, 8f, 56f, 0f, 48f, -8f, 48f, -16f, 56f, -16f, 64f, -8f, 80f, 8f, 96f, 32f, 96f, 48f, 80f, 48f, 56f, 40f, 40f, 0f, 0f };
            // s and d are read in pairs at the same index, so they need equal even lengths, here
            // 38 entries or 19 segments; d is scaled by 8, so the first target is (-64, 128) and
            // the last (0, 0).
            for (int i = 0; i < s.Length; i += 2)
            {
                this.addMove(1, s[i], s[i + 1]);
                this.addMoveTo(1, d[i] * 8f, d[i + 1] * 8f);
            }

            this.currentmoveset = 0;
            base.setMoveSet(0);
            this.setDropDelay();   
        }

        public override sealed void Update()
        {
            if (this.pos == this.startpos)
            {
                if (this.currentmoveset == 0)
                {
                    this.dropdelay--;
                    if (this.dropdelay < 1)
                    {
                        this.currentmoveset = 1;
                        base.setMoveSet(1);
                    }
                }
                else
                {
                    this.currentmoveset = 0;
                    base.setMoveSet(0);
                    this.setDropDelay();
                }
            }
            base.Update();
        }

        private void setDropDelay()
        {
            // Random.Next(1, 5) returns 1 to 4.
            this.dropdelay = this.rn.Next(1, 5);
        }
    }
}
