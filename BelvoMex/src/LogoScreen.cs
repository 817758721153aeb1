/*
 * Plays a logo intro as a chain of fades, in which each piece starts only when the one before it
 * reports it is done. Draw drives the whole sequence and advances the skull animation and a pause
 * timer. Update leaves the scene once the red line has fully drawn out, or as soon as
 * addFirstPlayer returns true.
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

namespace BelvoMex
{
    public class LogoScreen : Scene2D
    {

        GameObj2D skull;
        GameElement2D skullel;

        Texture2D doneskull;
        FadingPanel glassonly;
        FadingPanel lineonly;

        FadingPanel lethal;
        FadingPanel martini;
        FadingPanel games;

        FadingPanel redline;

        /// <summary>
        /// Holds -1 until the three word panels finish, then counts seconds from that point.
        /// </summary>
        float pauseTimer;

        bool fullyloaded;
        bool fullygone;

        public LogoScreen(CalnoNorGame game) : base(game, null)
        {

            glassonly = new FadingPanel(calnoNor, game.Content.Load<Texture2D>("LogoScreen\\LOGO_spr_glassonly"), 515f, 210f, 250f, 300f, 0, .050f, new Vector2(-550f, 0f));
            lineonly = new FadingPanel(calnoNor, game.Content.Load<Texture2D>("LogoScreen\\LOGO_spr_lineonly"), 515f, 508f, 250f, 4, 0, .050f, new Vector2(550f, 0f));

            lethal = new FadingPanel(calnoNor, game.Content.Load<Texture2D>("LogoScreen\\LOGO_spr_lethal"), 515f, 370f, 115f, 35f, 0, .030f, new Vector2(-10f, -10f));
            martini = new FadingPanel(calnoNor, game.Content.Load<Texture2D>("LogoScreen\\LOGO_spr_martini"), 515f, 410f, 120f, 40f, 0, .030f, new Vector2(10f, 0f));
            games = new FadingPanel(calnoNor, game.Content.Load<Texture2D>("LogoScreen\\LOGO_spr_games"), 515f, 450f, 120f, 40f, 0, .030f, new Vector2(0f, 10f));
            skull = new GameObj2D(calnoNor, "LogoScreen\\LOGO_ani_skull", 13, 1, 1, 1);
            skullel = new GameElement2D(calnoNor, skull, new Vector2(645f, 210));

            doneskull = game.Content.Load<Texture2D>("LogoScreen\\LOGO_spr_doneskull");

            redline = new FadingPanel(calnoNor, game.Content.Load<Texture2D>("LogoScreen\\LOGO_spr_redline"), 515f, 190, 250f, 300f, 0, .015f, new Vector2(0, -995f));

            pauseTimer = -1f;
        }

        public override void Initialize()
        {
            base.Initialize();
        }

        public override void Update(GameTime gameTime)
        {
            // Exits as soon as addFirstPlayer returns true, which cuts the intro short.
            if (calnoNor.addFirstPlayer())
            {
                Exit();
            }

            if (fullygone)
            {
                Exit();
            }

            base.Update(gameTime);
        }

        public override void Draw(GameTime gameTime)
        {
            if (!fullyloaded)
            {
                glassonly.Draw(true);
                // The skull waits for the line panel's Draw to return true, while the glass panel
                // is drawn every frame.
                if (lineonly.Draw(true))
                {
                    // The animation is stepped in Draw, so it advances once per drawn frame.
                    skullel.Update();
                    skullel.Draw();
                    if (skullel.animationDone)
                    {
                        // Once the animation ends, the still skull image is drawn at the same spot
                        // every frame.
                        calnoNor.alphaBatch.Draw(doneskull, calnoNor.screenRectangle(new Vector2(645f, 210), doneskull), Color.White);

                        // Because of &&, martini is drawn only after lethal returns true and games
                        // only after martini does, so the three appear in turn.
                        if (lethal.Draw(true) && martini.Draw(true) && games.Draw(true))
                        {
                            if (pauseTimer < 0)
                            {
                                // The first frame only starts the timer, and its elapsed time is
                                // not counted.
                                pauseTimer = 0;
                            }
                            else
                            {
                                pauseTimer += (float)gameTime.ElapsedGameTime.TotalSeconds;
                            }

                            // About two seconds after the three panels finish, the red line starts
                            // drawing in.
                            if (pauseTimer > 2f)
                            {
                                fullyloaded = redline.Draw(true);
                            }
                        }
                    }
                }
            }
            else
            {
                // After fullyloaded only the red line is drawn; when DrawOut returns true it sets
                // fullygone, which Update acts on.
                fullygone = redline.DrawOut(false);
            }

            base.Draw(gameTime);
        }
    }
}
