/*
 * While enabled, flips its own visibility every 151 updates and resets the alpha of its first
 * slave at each flip. That slave must be a PulsingFX, or the cast throws.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Media;
using BelvoMex;
using BelvoMex.Game2D;
using BelvoMex.Game2D.Platformer;

namespace DalneLor {
    class Paralyzer : PlatformerWorldElement {
        private int delay;
        private int delaycount;

        public Paralyzer(CalnoNorGame game, GameObj2D gameObj)
            : base(game, gameObj, Vector2.Zero) {
                delay = 150;
                delaycount = 0;
        }

        public override void Update() {
            if (Enabled) {
                delaycount++;
                // delaycount starts at 0, so the first flip comes on the 151st enabled update,
                // when the count reaches 151 > 150.
                if (delaycount > delay) {
                    PulsingFX pulser = (PulsingFX) slave[0];
                    pulser.alpha = 0;
                    Visible = !Visible;
                    delaycount = 0;
                }
            }
            base.Update();
        }
    }
}
