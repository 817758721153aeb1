/*
 * The title scene starts the background song, loads four full-screen fading panels and the press-A
 * sprite, and removes every player. Each Update asks the game to add a first player; when that
 * succeeds, the storage device and its flags are reset and the scene exits. Draw renders the four
 * panels, then the prompt once the logo panel reports done.
 */
namespace DalneLor
{
    #region Using Statements
    using Microsoft.Xna.Framework;
    using Microsoft.Xna.Framework.Audio;
    using Microsoft.Xna.Framework.Graphics;
    using Microsoft.Xna.Framework.Input;
    using Microsoft.Xna.Framework.Media;
    using BelvoMex.Game2D;
    using BelvoMex.Game2D.Platformer;
    using BelvoMex.Menu;
    using BelvoMex;
    #endregion

    public class TitleScreen : Scene2D
    {
        FadingPanel bgbakl, bgbakr, bglogo, bglogo2;
        Texture2D pressA;

        public TitleScreen(CalnoNorGame game) : base(game, null)
        {
            calnoNor.audioHandler.SetOrResumeBackSong("latesong");
            // All four panels cover 1280x720 with the same fade values; only their offset vectors
            // differ: left, right, up and down.
            this.bgbakl = new FadingPanel(calnoNor, Game.Content.Load<Texture2D>("TitleScreen\\bg_titleBakL"), 0f, 0f, 1280f, 720f, 0f, 0.01f, new Vector2(-640f, 0f));
            this.bgbakr = new FadingPanel(calnoNor, Game.Content.Load<Texture2D>("TitleScreen\\bg_titleBakR"), 0f, 0f, 1280f, 720f, 0f, 0.01f, new Vector2(640f, 0f));
            this.bglogo = new FadingPanel(calnoNor, Game.Content.Load<Texture2D>("TitleScreen\\bg_titleLogo"), 0f, 0f, 1280f, 720f, 0f, 0.01f, new Vector2(0f, -300f));
            this.bglogo2 = new FadingPanel(calnoNor, Game.Content.Load<Texture2D>("TitleScreen\\bg_titleLogo2"), 0f, 0f, 1280f, 720f, 0f, 0.01f, new Vector2(0f, 300f));
            this.pressA = Game.Content.Load<Texture2D>("TitleScreen\\spr_pressA");
            // Removing every player here means addFirstPlayer in Update starts from an empty
            // player list.
            calnoNor.deleteAllPlayers();
        }

        public sealed override void Update(GameTime gameTime)
        {
            if (calnoNor.addFirstPlayer())
            {
                // Clearing the device and resetting both flags means the storage choice is made
                // again for the player who just joined.
                calnoNor.storageHandler.Device = null;
                calnoNor.storageHandler.storageDeclined = false;
                calnoNor.storageHandler.storageDeviceEnabled = true;
                Exit();
            }
            base.Update(gameTime);
        }

        public sealed override void Draw(GameTime gameTime)
        {
            bgbakl.Draw(true);
            bgbakr.Draw(true);
            bglogo.Draw(true);
            bglogo2.Draw(true);
            // The press-A prompt waits until the logo panel is done, then draws at (450, 600).
            if (bglogo.done)
                calnoNor.alphaBatch.Draw(pressA, calnoNor.screenRectangle(new Vector2(450, 600), pressA), Color.White);
            base.Draw(gameTime);
        }
    }
}
