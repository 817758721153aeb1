/*
 * Fades a background image and a load screen image in and out over the full screen while a scene
 * loads. UpdateScreen raises both alphas by their direction values and starts the foreground once
 * the background passes 0.25. It advances loadScreenStage when the foreground reaches full and
 * again when it reaches zero. Update lets the fade-out run only after killingLoadScreen is set,
 * and at stage 2 it marks the screen killed and tells the scene it is no longer loading.
 */
using System.Xml.Serialization;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Input.Touch;
using BelvoMex.Game2D;
using BelvoMex.Game2D.Particles;

namespace BelvoMex
{
    public class LoadScreen_BasicFade : LoadScreen
    {
        CalnoNorGame calnoNor;

        //Load Screen
        protected Texture2D loadScreenTex;
        protected float loadScreenTexAlpha;
        //LoadScreen Fade stage
        protected int loadScreenStage;
        //Background - load
        protected Texture2D loadScreenBakTex;
        protected float loadScreenBakTexAlpha;
        protected float loadScreenBakAlphaVector;

        /// <summary>
        /// Starts at 0, so the foreground stays hidden until UpdateScreen switches it on.
        /// </summary>
        protected float loadScreenAlphaVector;

        public LoadScreen_BasicFade(CalnoNorGame game)
            : base(game)
        {
            calnoNor = game;

            loadScreenTex = game.Content.Load<Texture2D>("LoadScreen\\bg_loadScreen");
            loadScreenTexAlpha = 0f;
            loadScreenStage = 0;

            loadScreenBakTex = game.Content.Load<Texture2D>("LoadScreen\\bg_loadingBak");
            loadScreenBakTexAlpha = 0f;
            loadScreenBakAlphaVector = 1f;
        }

        public override void Update(GameTime gameTime)
        {
            if (!killingLoadScreen)
            {
                // Without a kill request the screen fades in and then holds at stage 1.
                switch (loadScreenStage)
                {
                    case 0: UpdateScreen(); break;
                    case 1:
                        {
                            break;
                        }
                }
            }
            else
            {
                switch (loadScreenStage)
                {
                    case 0: UpdateScreen(); break;
                    case 1: UpdateScreen(); break;
                    // The fade-out has finished by stage 2.
                    case 2:
                        {
                            loadScreenKilled = true;
                            if (scene != null)
                            {
                                scene.stillLoading = false;
                            }
                            break;
                        }
                }
            }
            base.Update(gameTime);
        }

        protected void UpdateScreen()
        {
            // Background alpha steps up 3/16 and foreground alpha 0.25; once the vectors are -0.1,
            // these become steps of 0.01875 and 0.025 down.
            loadScreenBakTexAlpha += 3f / 16f * loadScreenBakAlphaVector;
            loadScreenTexAlpha += 4f * .0625f * loadScreenAlphaVector;

            // Checking for a vector of 1 keeps this from switching the foreground back on during
            // the fade-out. The background reaches 0.375 on the second call and the foreground
            // reaches 1 on the sixth, which moves to stage 1; the fade-out then takes about 40
            // calls.
            if (loadScreenBakAlphaVector == 1f && loadScreenBakTexAlpha >= 4f * .0625f)
            {
                loadScreenAlphaVector = 1f;
            }

            if (loadScreenBakTexAlpha >= 1f)
            {
                loadScreenBakTexAlpha = 1f;
                loadScreenBakAlphaVector = -.1f;
            }

            if (loadScreenAlphaVector == 1f && loadScreenTexAlpha >= 1f)
            {
                loadScreenTexAlpha = 1f;
                loadScreenAlphaVector = -.1f;
                loadScreenStage++;
            }

            if (loadScreenAlphaVector == -.1f && loadScreenTexAlpha <= 0f)
            {
                loadScreenTexAlpha = 0f;
                loadScreenAlphaVector = 0f;
                loadScreenStage++;
            }
        }

        public override void Draw(GameTime gameTime)
        {
            // The background is drawn first so the load screen image appears over it.
            threadBatch.Draw(loadScreenBakTex, calnoNor.fullScreenRectangle, Color.White * loadScreenBakTexAlpha);
            threadBatch.Draw(loadScreenTex, calnoNor.fullScreenRectangle, Color.White * loadScreenTexAlpha);

            base.Draw(gameTime);
        }
    }
}
