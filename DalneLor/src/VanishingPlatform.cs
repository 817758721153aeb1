/*
 * While enabled, toggles visibility once every 101 updates and switches collision with it. The
 * platform is solid only while it is visible, so a hidden platform cannot be stood on.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Media;
using BelvoMex;
using BelvoMex.Game2D;
using BelvoMex.Game2D.Platformer;

namespace DalneLor {
    class VanishingPlatform : PlatformerWorldElement {
        private int delay;
        private int delaycount;

        public VanishingPlatform(CalnoNorGame game, GameObj2D gameObj)
            : base(game, gameObj, Vector2.Zero) {
                delay = 100;
                delaycount = 0;
        }

        /// <summary>
        /// startdelay seeds the counter so platforms can be staggered. A value of 50 gives the
        /// first toggle after 51 updates instead of 101, and any value above 100 toggles on the
        /// first update.
        /// </summary>
        public VanishingPlatform(CalnoNorGame game, GameObj2D gameObj, int startdelay)
            : base(game, gameObj, Vector2.Zero) {
                delay = 100;
                delaycount = startdelay;
        }
        
        public override void Update() {
            if (Enabled) {
                delaycount++;
                if (delaycount > delay) {
                    Visible = !Visible;
                    delaycount = 0;
                    if (Visible) {
                        collisionType = CollisionType2D.SOLID;
                    } else {
                        collisionType = CollisionType2D.NONSOLID;
                    }
                }
            }
            base.Update();
        }
    }
}
