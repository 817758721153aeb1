using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Media;
using BelvoMex;
using BelvoMex.Game2D;
using BelvoMex.Game2D.Platformer;

namespace DalneLor {
    /// <summary>
    /// A missile shot with up to two drone copies beside it. Visible covers the centre shot;
    /// copyVisible[0] and copyVisible[1] cover the left and right drone shots, which share this position
    /// plus or minus droneOffset.
    /// </summary>
    public class Missile : Weapon {
        public Vector2 droneOffset;

        public Missile(CalnoNorGame game, GameObj2D gameObj2D, Vector2 pos)
            : base(game, gameObj2D, pos) {
                droneOffset = new Vector2(50, 0);
                speed = new Vector2(0, 8);
        }

        /// <summary>
        /// Each of the three shots is tested on its own, and only a shot that is still visible can
        /// hit. A shot that hits is switched off, so one missile can strike up to three targets,
        /// one per shot.
        /// </summary>
        public override bool collidedSquare(Vector2 otherElPos, Vector2 otherElSize) {
            bool colTest = Visible && gameObj2D.collidedSquare(this.pos, otherElPos, otherElSize);
            bool colTest2 = copyVisible[0] && gameObj2D.collidedSquare(this.pos - droneOffset, otherElPos, otherElSize);
            bool colTest3 = copyVisible[1] && gameObj2D.collidedSquare(this.pos + droneOffset, otherElPos, otherElSize);
            if (colTest) Visible = false;
            if (colTest2) copyVisible[0] = false;
            if (colTest3) copyVisible[1] = false;
            // The whole missile is hidden only once all three shots are spent.
            if ((!Visible && !copyVisible[0] && !copyVisible[1])) Hide();
            if (colTest || colTest2) return true;
            return (colTest3);
        }

        /// <summary>
        /// The missile climbs speed.Y units each update (8 by default). Once it is more than 800
        /// units above the player, it and both drone shots are retired together.
        /// </summary>
        public override void Update(PlatformerPlayer player_el) {
            pos.Y -= speed.Y;
            if (pos.Y < player_el.pos.Y - 800) {
                copyVisible[0] = false;
                copyVisible[1] = false;
                Hide();
            }
            base.Update(player_el);
        }

        /// <summary>
        /// The drone shots are drawn with the camera shifted by droneOffset, so they land 50 units
        /// to either side of the centre shot, matching the collision offsets. The base Draw
        /// respects Visible, so each shot is drawn with Visible set to its own flag.
        /// </summary>
        public override void Draw(Vector2 cam) {
            bool centreVisible = Visible;
            Visible = copyVisible[0];
            base.Draw(cam + droneOffset);
            Visible = copyVisible[1];
            base.Draw(cam - droneOffset);
            Visible = centreVisible;
            base.Draw(cam);
        }
    }
}
