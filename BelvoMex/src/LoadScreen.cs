using System.Threading;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace BelvoMex
{
    /// <summary>
    /// A loading screen, run by a LoadScreenHandler on its own thread while a scene or the storage
    /// loads. Once killingLoadScreen is set, the screen finishes and sets loadScreenKilled.
    /// </summary>
    public class LoadScreen
    {
        /// <summary>
        /// The batch the screen draws with; begun and ended by the handler.
        /// </summary>
        public SpriteBatch threadBatch;

        /// <summary>
        /// The scene being loaded, or null when the storage is loading.
        /// </summary>
        public Scene2D scene;

        public bool killingLoadScreen;
        public bool loadScreenKilled;

        /// <summary>
        /// The thread that made the screen and its textures, the one the graphics device draws on.
        /// </summary>
        public Thread deviceThread;

        public LoadScreen(CalnoNorGame game)
        {
            threadBatch = new SpriteBatch(game.GraphicsDevice);
            deviceThread = Thread.CurrentThread;
        }

        public void setCallingScene(Scene2D scene)
        {
            this.scene = scene;
        }

        public virtual void Update(GameTime gameTime)
        {
        }

        public virtual void Draw(GameTime gameTime)
        {
        }
    }

    /// <summary>
    /// Runs a LoadScreen frame by frame until backgroundThreadExit is set, then until the screen
    /// reports it has been killed.
    /// </summary>
    public class LoadScreenHandler
    {
        public LoadScreen loadScreen;
        public ManualResetEvent backgroundThreadExit;
        private CalnoNorGame calnoNor;

        public LoadScreenHandler(CalnoNorGame game, LoadScreen loadScreen)
        {
            calnoNor = game;
            this.loadScreen = loadScreen;
            backgroundThreadExit = new ManualResetEvent(false);
        }

        /// <summary>
        /// The thread body. Frames are 1/60 s apart. MonoGame's OpenGL device only draws on the
        /// thread that made it, so the screen is drawn only when this runs there.
        /// </summary>
        public void doLoadScreen()
        {
            GameTime gameTime = new GameTime(System.TimeSpan.Zero, System.TimeSpan.FromSeconds(1.0 / 60.0));
            while (!backgroundThreadExit.WaitOne(16))
            {
                doFrame(gameTime);
            }
            loadScreen.killingLoadScreen = true;
            while (!loadScreen.loadScreenKilled)
            {
                doFrame(gameTime);
                Thread.Sleep(16);
            }
        }

        private void doFrame(GameTime gameTime)
        {
            gameTime.TotalGameTime += gameTime.ElapsedGameTime;
            loadScreen.Update(gameTime);
            if (Thread.CurrentThread == loadScreen.deviceThread)
            {
                calnoNor.GraphicsDevice.Clear(Color.Black);
                loadScreen.threadBatch.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend);
                loadScreen.Draw(gameTime);
                loadScreen.threadBatch.End();
                calnoNor.GraphicsDevice.Present();
            }
        }
    }
}
