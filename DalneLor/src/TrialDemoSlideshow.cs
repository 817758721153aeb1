/*
 * A scene that loops a background video and runs a slideshow of the "DemoSlides\\ds" slides over
 * it, with a right-aligned prompt to go back. Update and Draw handle neither the slideshow nor the
 * video until loading has finished. Pressing B on the first player's pad stops the video and turns
 * the scene off.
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
    using BelvoMex.SlideShow;
    using BelvoMex;
    #endregion

    public class TrialDemoSlideshow : Scene2D
    {
        SlideShow slideShow;
        Video video;
        /// <summary>
        /// The player starts in the constructor, so the video is already playing while the load
        /// screen shows, even though it is drawn only afterwards.
        /// </summary>
        VideoPlayer videoPlayer;

        public TrialDemoSlideshow(CalnoNorGame game, LoadScreen loadScreen)
            : base(game, loadScreen)
        {
            slideShow = new SlideShow(calnoNor, null, 60, 60, 120, 120, 60, 60, true);
            slideShow.addSlides("DemoSlides\\ds");
            video = base.Game.Content.Load<Video>("DemoSlides\\demoSlideBackgroundVideo");
            videoPlayer = new VideoPlayer();
            videoPlayer.IsLooped = true;
            videoPlayer.Play(video);
        }

        public override void Update(GameTime gameTime)
        {
            // The base update first ends the loading screen, so the slideshow is updated before the
            // first frame that draws it.
            base.Update(gameTime);
            if (!stillLoading)
            {
                // B stops the video, then hides and disables the scene directly, marking it
                // exited without the usual exit step.
                if (calnoNor.player[0].gpad.GetState().B == ButtonState.Pressed)
                {
                    // The video loops, so it has to be stopped here or it would keep playing after
                    // the scene is hidden.
                    videoPlayer.Stop();
                    Exiting = false;
                    Exited = true;
                    Enabled = false;
                    Visible = false;
                }
                // The slideshow still updates on the frame B was pressed.
                slideShow.Update(gameTime);
            }
        }

        public override void Draw(GameTime gameTime)
        {
            if (!stillLoading)
            {
                // The current video frame is stretched over the full screen first, so the slides
                // and the prompt draw on top of it.
                calnoNor.alphaBatch.Draw(videoPlayer.GetTexture(), calnoNor.fullScreenRectangle, Color.White);
                slideShow.Draw(gameTime);
                rightString(calnoNor.mainFont, "Press B to go back to main menu", new Vector2(1000, 650), Color.White);
            }
            base.Draw(gameTime);
        }
    }
}
