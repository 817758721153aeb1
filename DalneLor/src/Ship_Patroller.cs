/*
 * Enemy ship whose constructor passes four move-and-target pairs that trace a 48-unit square
 * through (48,0), (48,48), (0,48) and (0,0), each with a 0.5 step toward that corner.
 */
using System;
using BelvoMex;
using BelvoMex.Game2D;

namespace DalneLor
{
    public class Ship_Patroller : EnemyShip
    {
        public Ship_Patroller(CalnoNorGame game, GameObj2D GameObj2D, Microsoft.Xna.Framework.Vector2 pos, int diff, Random rn)
            : base(game, GameObj2D, pos, diff, rn)
        {
            addMove(0.5f, 0);
            addMoveTo(48, 0);
            addMove(0, 0.5f);
            addMoveTo(48, 48);
            addMove(-0.5f, 0);
            addMoveTo(0, 48);
            addMove(0, -0.5f);
            addMoveTo(0, 0);
        }
    }
}
