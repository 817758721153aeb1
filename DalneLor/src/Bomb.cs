/*
 * A game element that adds only a public speed field, set to 4 when it is built, to its base
 * element.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Media;
using BelvoMex;
using BelvoMex.Game2D;
using BelvoMex.Game2D.Platformer;

namespace DalneLor {
    public class Bomb : GameElement2D {
        public float speed;

        public Bomb(CalnoNorGame game, GameObj2D gameObj2D, Vector2 pos)
            : base(game, gameObj2D, pos) {
                speed = 4;
        }
    }
}
