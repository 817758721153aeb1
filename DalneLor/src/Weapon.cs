/*
 * Base for weapon elements. It holds a speed, a score multiplier, a ship-hit count and flags, and
 * adds an Update overload taking the player. Subclasses such as BigBoomer override that overload
 * to move relative to the player before calling it.
 */
namespace DalneLor
{
    #region Using Statements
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

    public class Weapon : GameElement2D
    {
        public bool[] copyVisible;
        public float scoreMult;
        public Vector2 speed;
        public int shipsHit;
        public bool hasShaken;

        /// <summary>
        /// copyVisible has ten flags, one per index; scoreMult starts at 1 and no ships have been hit
        /// yet.
        /// </summary>
        public Weapon(CalnoNorGame game, GameObj2D gameObj2D, Vector2 pos)
            : base(game, gameObj2D, pos)
        {
            copyVisible = new bool[10];
            scoreMult = 1f;
            shipsHit = 0;
        }

        /// <summary>
        /// This version ignores player_el and only runs the base update.
        /// </summary>
        public virtual void Update(PlatformerPlayer player_el)
        {
            base.Update();
        }
    }
}
