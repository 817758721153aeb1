/*
 * Fading load screen that differs from its base only in showing the player-data loading
 * background.
 */
namespace DalneLor
{
    using Microsoft.Xna.Framework.Graphics;
    using BelvoMex;

    internal class LoadingPlayerDataScreen : LoadScreen_BasicFade
    {
        public LoadingPlayerDataScreen(CalnoNorGame game) : base(game)
        {
            this.loadScreenTex = game.Content.Load<Texture2D>("LoadScreen\\bg_loadingPlayerData");
        }
    }
}
