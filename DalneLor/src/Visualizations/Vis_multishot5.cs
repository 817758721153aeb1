/*
 * A message visualization that uses the vis_pu_multishot5 image as its background and otherwise
 * behaves as messageVis.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Media;
using BelvoMex;

namespace DalneLor.Visualizations {
    public class Vis_multishot5 : messageVis {
        public Vis_multishot5(CalnoNorGame game) : base(game) {
            bg = game.Content.Load<Texture2D>("vis\\vis_pu_multishot5");
        }
    }
}
