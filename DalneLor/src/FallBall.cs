/*
 * A platformer element that falls under gravity from its starting spot, speeding up by 0.5 up to
 * 16. Update sends it back to that spot once it is more than 1400 below it or its Y rises above
 * -50, so it falls again and again.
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
    class FallBall : PlatformerMovingElement
    {
        Vector2 startPos;

        /// <summary>
        /// With this constructor pos starts at (0,0), so Update does not record a start until pos
        /// has been set elsewhere.
        /// </summary>
        public FallBall(CalnoNorGame game, GameObj2D gameObj, int moveX) : base(game, gameObj, Vector2.Zero)
        {
            initFallBall(gameObj, Vector2.Zero, moveX);
        }
        public FallBall(CalnoNorGame game, GameObj2D gameObj, Vector2 pos, int moveX) : base(game, gameObj, pos)
        {
            initFallBall(gameObj, pos, moveX);
        }

        /// <summary>
        /// Sets the fall physics shared by both constructors; oldpos is the given position, so
        /// (0,0) for the first constructor.
        /// </summary>
        public void initFallBall(GameObj2D gameObj, Vector2 pos, int moveX)
        {
            this.MoveX = moveX;
            bounce = 4f;
            oldpos = pos;
            initialDropSpeed = 1f;
            dropSpeed = 1f;
            gravity = 0.5f;
            terminalDropSpeed = 16f;
            jumpStrength = 14f;
        }

        public sealed override void Update()
        {
            // pos is taken as the start on the first update; a start at exactly (0,0) is read
            // again each frame.
            if (startPos == Vector2.Zero)
                startPos = pos;
            else if (pos.Y > startPos.Y + 1400 || pos.Y > -50)
            {
                // Drop speed goes back to 1 so each fall begins slowly.
                dropSpeed = 1f;
                // Only pos and dropSpeed are reset; the other physics values keep what
                // initFallBall set.
                pos = startPos;
            }
            base.Update();
        }
    }
}
