/*
 * Tests whether two 3D game elements overlap as axis-aligned boxes, each spanning from its pos to
 * pos plus its object's size; collided just forwards to boxCollided.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace BelvoMex.Game3D {
    public class CollisionHandler {

        public CollisionHandler() {

        }

        public bool boxCollided(GameElement3D el, GameElement3D other) {

            Vector3 elpos = el.pos;
            Vector3 otherpos = other.pos;

            Vector3 elsize = el.gameObj3D.size;
            Vector3 othersize = other.gameObj3D.size;

            // Strict comparisons mean boxes that only touch don't collide: el at X 0 with size 2
            // against other at X 2 gives 0 + 2 > 2, which is false.
            return elpos.X + elsize.X > otherpos.X &&
                   elpos.X < otherpos.X + othersize.X &&
                   elpos.Y + elsize.Y > otherpos.Y &&
                   elpos.Y < otherpos.Y + othersize.Y &&
                   elpos.Z + elsize.Z > otherpos.Z &&
                   elpos.Z < otherpos.Z + othersize.Z;

        }

        public bool collided(GameElement3D el, GameElement3D other) {
            return boxCollided(el, other);
        }

    }
}
