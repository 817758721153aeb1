/*
 * A weapon that stays at a fixed offset from the player on each update and hides itself after 20
 * updates.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Media;
using BelvoMex;
using BelvoMex.Game2D;
using BelvoMex.Game2D.Platformer;

namespace DalneLor {
    public class Laser : Weapon {
        private int counter;

        public Laser(CalnoNorGame game, GameObj2D gameObj2D, Vector2 pos)
            : base(game, gameObj2D, pos) {
                this.pos = pos + new Vector2(1, -705);
                counter = 20;
        }

        public override void Update(PlatformerPlayer player_el) {
            pos = player_el.pos + new Vector2(17, -717);
            counter--;
            // The counter reaches exactly 0 only once, so Hide is called once even if updates
            // continue.
            if (counter == 0) Hide();
            base.Update(player_el);
        }
    }
}
