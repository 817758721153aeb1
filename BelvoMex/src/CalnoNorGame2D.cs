using System.Xml.Serialization;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Input.Touch;

namespace BelvoMex
{
    //Base game
    public abstract class CalnoNorGame2D : CalnoNorGame
    {
        /// <summary>
        /// Base implementation of a 2D game. Used these for standardizing 2D games. 
        /// ( To create any 2d game, derive from this class )
        /// </summary>
        /// <param name="gameName">The name of the game</param>
        /// <param name="isFullScreen">Whether the game is full screen or windowed.</param>
        public CalnoNorGame2D(string gameName, bool isFullScreen)
            : base(gameName, isFullScreen)
        {

        }

        /// <summary>
        /// Opens both sprite batches before the base draw so scenes can draw into either. Alpha
        /// sprites are flushed before additive ones, so additive sprites end up on top.
        /// </summary>
        protected override void Draw(GameTime gameTime)
        {
            GraphicsDevice.Clear(Color.Black);

            alphaBatch.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend);
            additiveBatch.Begin(SpriteSortMode.Deferred, BlendState.Additive);

            base.Draw(gameTime);

            alphaBatch.End();
            additiveBatch.End();
        }
    }
}
