/*
 * Fades like any LoadScreen_BasicFade but replaces the texture with the high-score loading
 * background.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using BelvoMex;

namespace DalneLor
{
    public class LoadingHighScoresScreen : LoadScreen_BasicFade
    {
        public LoadingHighScoresScreen(CalnoNorGame game) : base(game)
        {
            loadScreenTex = game.Content.Load<Texture2D>("LoadScreen\\bg_loadingHighScores");
        }
    }
}
