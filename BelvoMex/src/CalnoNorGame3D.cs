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
    //Base 3D game
    public abstract class CalnoNorGame3D : CalnoNorGame
    {
        /// <summary>
        /// Base implementation of a 3D game. Used these for standardizing 3D games. 
        /// ( To create any 3d game, derive from this class )
        /// </summary>
        /// <param name="gameName">The name of the game</param>
        /// <param name="isFullScreen">Whether the game is full screen or windowed.</param>
        public CalnoNorGame3D(string gameName, bool isFullScreen)
            : base(gameName, isFullScreen)
        {

        }

        protected override void Initialize()
        {
            base.Initialize();
        }

        protected override void Update(GameTime gameTime)
        {
            base.Update(gameTime);
        }

        /// <summary>
        /// The aspect ratio is taken from the viewport size once, when content loads.
        /// </summary>
        protected override void LoadContent()
        {
            aspectRatio = (float)device.Viewport.Width / (float)device.Viewport.Height;

            base.LoadContent();
        }

        /// <summary>
        /// Opens both sprite batches before the base draw so 2D overlays can go into either.
        /// Additive sprites are flushed last, so they appear on top.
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
