using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace BelvoMex.SlideShow {
    /// <summary>
    /// Fades slides in and out in turn with random timings, in a fixed order that wraps around.
    /// </summary>
    public class SlideShow : Scene2D {

        

        private enum DisplayStage { starting, fadingIn, displaying, fadingOut };

        /// <summary>
        /// Current alpha to display this slide at
        /// </summary>
        private float alpha;
        
        /// <summary>
        /// List of slides to show in slideshow.
        /// </summary>
        public List<Texture2D> slide;

        /// <summary>
        /// Repeat setting passed to the constructor.
        /// </summary>
        public bool repeat;

        /// <summary>
        /// Where should the slides be drawn?
        /// </summary>
        public SlideShowPosition slideShowPosition;

        /// <summary>
        /// Current slide being displayed.
        /// </summary>
        public int slidenum;

        /// <summary>
        /// The minimum number of frames it takes for each slide to fade in; defines lower limit of random value.
        /// </summary>
        public int fadeInFramesMin;

        /// <summary>
        /// The maximum number of frames it takes for each slide to fade in; defines upper limit of random value.
        /// </summary>
        public int fadeInFramesMax;

        /// <summary>
        /// The minimum number of frames it takes for each slide to fade out; defines lower limit of random value.
        /// </summary>
        public int fadeOutFramesMin;

        /// <summary>
        /// The maximum number of frames it takes for each slide to fade out; defines upper limit of random value.
        /// </summary>
        public int fadeOutFramesMax;

        /// <summary>
        /// The minimum number of frames that a slide can be displayed for; defines lower limit of random value.
        /// </summary>
        public int displayFramesMin;

        /// <summary>
        /// The maximum number of frames that a slide can be displayed for; defines upper limit of random value.
        /// </summary>
        public int displayFramesMax;

        /// <summary>
        /// The number of frames that the current slide should be displayed for.
        /// </summary>
        private int displayFrames;

        /// <summary>
        /// The current frame that the object is on during displaying state.
        /// </summary>
        private int displayFrame;

        /// <summary>
        /// The number that defines how fast a slide should fade in.
        /// </summary>
        private float slideFadeInAlpha;

        /// <summary>
        /// The number that define show fast a slide should fade out.
        /// </summary>
        private float slideFadeOutAlpha;

        private int slidex;
        private int slidey;
        private int slidew;
        private int slideh;

        /// <summary>
        /// Current display stage.
        /// </summary>
        private DisplayStage displaystage;


        /// <summary>
        /// Constructor for Slide Show scenes.
        /// </summary>
        /// <param name="game">Main XNA game object.</param>
        /// <param name="loadScreen">Optional load screen, to ensure this scene is ready to play.</param>
        /// <param name="fadeInFramesMin">The minimum amount of frames that the slide will fade in over (defines lower limit of random value).</param>
        /// <param name="fadeInFramesMax">The maximum amount of frames that the slide will fade in over (defines upper limit of random value).</param>
        /// <param name="displayFramesMin">The minimum number of frames that the slide will display for once faded in (defines lower limit of random value).</param>
        /// <param name="displayFramesMax">The maximum number of frames that the slide will display for once faded in (defines upper limit of random value).</param>
        /// <param name="fadeOutFramesMin">The minimum number of frames that the slide will fade out over (defines lower limit of random value).</param>
        /// <param name="fadeOutFramesMax">The maximum number of frames that the slide will fade out over (defines upper limit of random value).</param>
        /// <param name="repeat">Repeat setting stored in the repeat field.</param>
        public SlideShow(CalnoNorGame game, LoadScreen loadScreen, int fadeInFramesMin, int fadeInFramesMax, int displayFramesMin, int displayFramesMax, int fadeOutFramesMin, int fadeOutFramesMax, bool repeat)
            : base(game, loadScreen) {

            this.fadeInFramesMin = fadeInFramesMin;
            this.fadeInFramesMax = fadeInFramesMax;
            this.fadeOutFramesMin = fadeOutFramesMin;
            this.fadeOutFramesMax = fadeOutFramesMax;

            this.displayFramesMin = displayFramesMin;
            this.displayFramesMax = displayFramesMax;

            this.repeat = repeat;

            // -1 so that the first displayNextSlide moves it to slide 0.
            slidenum = -1;

            slide = new List<Texture2D>();

            slideShowPosition = SlideShowPosition.random;

            reset();

            // Set after reset(), which leaves the stage at fadingIn, so the first Update calls
            // displayNextSlide to pick slide 0 and its position.
            displaystage = DisplayStage.starting;

        }

        /// <summary>
        /// Resets properties for new slide.
        /// </summary>
        public void reset() {
            displayFrame = 0;
            // Random.Next is exclusive at the top, so the result runs from min to max-1; equal min
            // and max return min.
            displayFrames = calnoNor.rn.Next(displayFramesMin, displayFramesMax); // Return a random number of frames to be displayed
            alpha = 0f;
            // Adding 1 keeps the divisor at least 1; for example a draw of 29 gives 1/30 per
            // frame, so the fade-in takes 30 frames.
            slideFadeInAlpha = 1f / (calnoNor.rn.Next(fadeInFramesMin, fadeInFramesMax) + 1); // the '+1' is to insure that the fade in/out values are[1,MAX] and not [0, MAX]
            slideFadeOutAlpha = 1f / (calnoNor.rn.Next(fadeOutFramesMin, fadeOutFramesMax) + 1);
            displaystage = DisplayStage.fadingIn;
        }

        public void addSlide(Texture2D tex) {
            slide.Add(tex);
        }

        public void addSlide(string texName) {
            addSlide(Game.Content.Load<Texture2D>(texName));
        }

        public void addSlides(Texture2D[] texArray) {
            foreach (Texture2D tex in texArray) {
                addSlide(tex);
            }
        }

        public void addSlides(string[] texNameArray) {
            foreach (string texName in texNameArray) {
                addSlide(texName);
            }
        }

        /// <summary>
        /// Loads name0, name1 and so on until the first load fails; a gap in the numbering stops it
        /// there.
        /// </summary>
        public void addSlides(string texName) {
            try {
                int i = 0;
                while (true) {
                    addSlide(texName + i);
                    i++;
                }
            } catch {
                // Do nothing. We added all the slides we're ever going to add...
            }
        }

        public void shuffleSlides() {
            // Each pass moves a random item from the front part to the end, working like a
            // Fisher-Yates shuffle, so every order is equally likely.
            int randomNumber, swapDistance = slide.Count;
            while (swapDistance > 0) {
                randomNumber = calnoNor.rn.Next(swapDistance);
                slide.Add(slide[randomNumber]);
                slide.RemoveAt(randomNumber);
                swapDistance = swapDistance - 1;
            }
        }

        /// <summary>
        /// Displays the next slide by resetting the local variables, increasing the slidenum, and shifting through all the slides again.
        /// </summary>
        private void displayNextSlide() {
            reset();
            slidenum++;
            // Wraps around whether or not repeat is set; the repeat field isn't read here.
            if (slidenum >= slide.Count) { // If we've finished showing all the slides...
                slidenum = 0; // ...set slidenum to the first slide...
            }

            switch (slideShowPosition) {
                case SlideShowPosition.centered:
                    slidew = slide[slidenum].Width;
                    slideh = slide[slidenum].Height;
                    // Centers using fixed 1280x720 logical sizes, not logicalScreenSize.
                    slidex = 640 - slidew / 2;
                    slidey = 360 - slideh / 2;
                    break;

                case SlideShowPosition.fullScreen:
                    slidex = 0;
                    slidey = 0;
                    slidew = 1280;
                    slideh = 720;
                    break;

                case SlideShowPosition.random:
                    slidew = slide[slidenum].Width;
                    slideh = slide[slidenum].Height;
                    // A slide wider or taller than 1280x720 starts at 0 on that axis.
                    slidex = calnoNor.rn.Next(Math.Max(0, 1280 - slidew));
                    slidey = calnoNor.rn.Next(Math.Max(0, 720 - slideh));
                    break;
            }
            

        }


        public override void Update(GameTime gameTime) {
            switch (displaystage) {
                case DisplayStage.fadingIn:
                    alpha += slideFadeInAlpha;
                    if (alpha >= 1f) {
                        alpha = 1f;
                        displaystage = DisplayStage.displaying;
                    }
                    break;

                case DisplayStage.displaying:
                    displayFrame++;
                    // Strictly greater than, so a slide stays up for displayFrames+1 frames.
                    if (displayFrame > displayFrames) { // When a portion of time has passed
                        displaystage = DisplayStage.fadingOut; // Fade out the display
                    }
                    break;

                case DisplayStage.fadingOut:
                    alpha -= slideFadeOutAlpha;
                    if (alpha <= 0f) { // Once the alpha is low enough, show the next slide
                        alpha = 0f;
                        displayNextSlide();
                    }
                    break;

                case DisplayStage.starting:
                    displayNextSlide();
                    break;
            }
            base.Update(gameTime);
        }

        

        public override void Draw(GameTime gameTime) {
            // Draws with no null check on the slide, so Draw must not run before the first Update
            // has set slidenum to 0, and the slide list must not be empty.
            calnoNor.alphaBatch.Draw(slide[slidenum], calnoNor.screenRectangle(slidex, slidey, slidew, slideh), Color.White * alpha);
            base.Draw(gameTime);
        }
    }
}
