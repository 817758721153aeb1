using System;
using Microsoft.Xna.Framework;
using BelvoMex;
using BelvoMex.Game2D;

namespace DalneLor
{
    /// <summary>
    /// A ship that flies sideways toward the player, so its bombs fall where the player is.
    /// </summary>
    public class Ship_Homer : EnemyShip
    {
        /// <summary>
        /// Pixels per update that the ship moves toward its target.
        /// </summary>
        float homingSpeed;

        public Ship_Homer(CalnoNorGame game, GameObj2D GameObj2D, Vector2 pos, int diff, Random rn)
            : base(game, GameObj2D, pos, diff, rn)
        {
            homingSpeed = 1.5f;
        }

        /// <summary>
        /// targetX is the player's x in the armada's local space; the ship's centre heads for it.
        /// </summary>
        public void Update(float targetX)
        {
            if (!destroying)
            {
                float gap = targetX - (pos.X + gameObj2D.halfSize.X);
                pos.X += MathHelper.Clamp(gap, -homingSpeed, homingSpeed);
            }
            base.Update();
        }
    }
}
