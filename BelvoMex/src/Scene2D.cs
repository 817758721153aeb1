/*
 * A base scene that can run a load screen on a background thread while it is being built, and
 * fades a full-screen filter in and out. When a load screen is given, the constructor starts the
 * thread; Update signals the handler's backgroundThreadExit event and Joins the thread. Once
 * stillLoading is false, Draw fades the filter away at scene start. After Exit it fades the filter
 * back in, then calls the base Exit when fully covered.
 */
using System.Threading;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace BelvoMex
{
    public class Scene2D : XDrawableGameComponent
    {
        public bool stillLoading;
        public bool stillCatchingUp;
        protected float fadeInAlpha;
        protected float fadeInSpeed;
        protected Texture2D fadeFilter;
        private LoadScreenHandler loadScreenHandler;
        private Thread loadScreenThread;

        public Scene2D(CalnoNorGame game, LoadScreen loadScreen)
            : base(game)
        {
            // A fadeInAlpha of 1 means the filter is fully opaque. At 0.1 per Draw call, it clears
            // in about ten frames.
            stillCatchingUp = true;
            fadeInAlpha = 1f;
            fadeInSpeed = 0.1f;
            fadeFilter = game.Content.Load<Texture2D>(@"LoadScreen\bg_fadeInFilter");

            if (loadScreen != null)
            {
                loadScreenHandler = new LoadScreenHandler(calnoNor, loadScreen);
                // This class never clears stillLoading, and Draw skips both fades while it is
                // true.
                stillLoading = true;
                // Gives the load screen a reference to this scene.
                loadScreenHandler.loadScreen.setCallingScene(this);
                loadScreenThread = new Thread(loadScreenHandler.doLoadScreen);
                if (loadScreenThread != null) { loadScreenThread.Start(); }
            }
            
        }
        public override void Update(GameTime gameTime)
        {
            // Runs on every Update while the thread field is set. Once the thread has finished,
            // later Join calls return at once.
            if (loadScreenThread != null)
            {
                loadScreenHandler.backgroundThreadExit.Set();
                loadScreenThread.Join();
            }
            // Resets the text cursor each frame, so drawString calls made during a frame start at
            // (30,30).
            textpos = new Vector2(30, 30);
            base.Update(gameTime);
        }
        /// <summary>
        /// Starts the fade instead of hiding the scene at once; Draw calls the base Exit when the
        /// fade completes.
        /// </summary>
        public override void Exit()
        {
            Exiting = true;
        }
        public override void Draw(GameTime gameTime)
        {
            if (!stillLoading)
            {
                if (Exiting) {
                    // Exit Scene with Fade
                    calnoNor.alphaBatch.Draw(fadeFilter, calnoNor.fullScreenRectangle, Color.White * fadeInAlpha);
                    fadeInAlpha += fadeInSpeed;
                    // The base Exit disables the component and hides it, so this is the last fade
                    // frame.
                    if (fadeInAlpha >= 1) { fadeInAlpha = 1; base.Exit(); }                 
                } else if (stillCatchingUp) {
                    // Scene Start, not loading, but catching up -- Fade In!
                    calnoNor.alphaBatch.Draw(fadeFilter, calnoNor.fullScreenRectangle, Color.White * fadeInAlpha);
                    fadeInAlpha -= fadeInSpeed;
                    // The fade-in is finished; stillCatchingUp stays false from here on.
                    if (fadeInAlpha <= 0) { fadeInAlpha = 0; stillCatchingUp = false; }
                }
            }
            base.Draw(gameTime);
        }
    }
}
