/*
 * Gives the boss mesh a fixed path of moves at 0.5 per step: right to x 196, down to y 48, left to
 * x -148, up to y 0, then right back to the origin.
 */
using System;
using BelvoMex;
using BelvoMex.Game2D;
using BelvoMex.Game2D.Particles;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace DalneLor
{
    public class Ship_Boss : EnemyShip
    {
        public Ship_Boss(CalnoNorGame game, GameObj2D GameObj2D, Vector2 pos, int diff, Random rn)
            : base(game, GameObj2D, pos, diff, rn)
        {
            addMove(.5f,0f);
            addMoveTo(196f,0f);

            addMove(0f,.5f);
            addMoveTo(196f,48f);
            

            addMove(-.5f, 0f);
            addMoveTo(-148f, 48f);
            

            addMove(0f,-.5f);
            addMoveTo(-148f, 0f);

            addMove(.5f, 0f);
            addMoveTo(0f, 0f);
        }
    }
}
