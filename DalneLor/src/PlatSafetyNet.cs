/*
 * A world element that hides itself as soon as it is built and stores, in easyOnly, whether it
 * belongs to easy play only.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Media;
using BelvoMex;
using BelvoMex.Game2D;
using BelvoMex.Game2D.Platformer;

namespace DalneLor {
    public class PlatSafetyNet : PlatformerWorldElement {
        public bool easyOnly;

        public PlatSafetyNet(CalnoNorGame game, GameObj2D gameObj, bool easyOnly)
            : base(game, gameObj) {
                this.easyOnly = easyOnly;
                Hide();
        }
    }
}
