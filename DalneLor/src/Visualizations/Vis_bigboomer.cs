/*
 * A message visualization that uses the vis_pu_bigboomer image as its background and otherwise
 * behaves as messageVis.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Media;
using BelvoMex;

namespace DalneLor.Visualizations {
    public class Vis_bigboomer : messageVis {
        public Vis_bigboomer(CalnoNorGame game)
            : base(game) {
            bg = game.Content.Load<Texture2D>("vis\\vis_pu_bigboomer");
        }
    }
}
