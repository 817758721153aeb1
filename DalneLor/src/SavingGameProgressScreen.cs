/*
 * A fading load screen that differs from its base only in showing the saving-progress background
 * texture.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Media;
using BelvoMex;

namespace DalneLor {
    class SavingGameProgressScreen : LoadScreen_BasicFade {
        public SavingGameProgressScreen(CalnoNorGame game)
            : base(game) {
                loadScreenTex = game.Content.Load<Texture2D>("LoadScreen\\bg_SavingGameProgress");
        }
    }
}
