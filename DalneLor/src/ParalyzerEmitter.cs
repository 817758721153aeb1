/*
 * Game object that adds nothing beyond passing the game and texture name to GameObj2D.
 */
using BelvoMex;
using BelvoMex.Game2D;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace DalneLor
{
    public class ParalyzerEmitter : GameObj2D
    {
        public ParalyzerEmitter(CalnoNorGame game, string spr_tex)
            : base(game, spr_tex)
        {
        }
    }
}
