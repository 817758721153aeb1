/*
 * A loading screen that adds nothing of its own and only passes the game to the fading load screen
 * it inherits.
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
    using BelvoMex;
    #endregion

    class LoadingGameDataScreen : LoadScreen_BasicFade
    {
        public LoadingGameDataScreen(CalnoNorGame game) : base(game) { }
    }
}
