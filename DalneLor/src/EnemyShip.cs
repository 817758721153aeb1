using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using BelvoMex;
using BelvoMex.Game2D;

namespace DalneLor
{
    /// <summary>
    /// A ship of an EnemyArmada. Its pos is local to the armada, which draws and hits it at the
    /// armada's position plus pos. diff is the difficulty the armada was made for; the armada
    /// itself scales health and bombs by it.
    /// </summary>
    public class EnemyShip : GameElement2D
    {
        /// <summary>
        /// Frames left to show the hit texture (texNum 1) before the level sets texNum back to 0.
        /// </summary>
        public int hitTextureCounter;

        public EnemyShip(CalnoNorGame game, GameObj2D gameObj2D, Vector2 pos, int diff, Random rn)
            : base(game, gameObj2D, pos, rn)
        {
        }

        /// <summary>
        /// Draws the ship at the armada's position plus its own.
        /// </summary>
        public virtual void Draw(SpriteBatch spriteBatch, Vector2 cam, Vector2 armadaPos)
        {
            Draw(cam - armadaPos);
        }
    }
}
