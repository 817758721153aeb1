/*
 * Sets the inherited bg to the vis\vis_new_armada texture, leaving all other behaviour to
 * messageVis.
 */
using Microsoft.Xna.Framework.Graphics;
using BelvoMex;

namespace DalneLor.Visualizations
{
    public class Vis_new_armada : messageVis
    {
        public Vis_new_armada(CalnoNorGame game) : base(game)
        {
            bg = game.Content.Load<Texture2D>("vis\\vis_new_armada");
        }
    }
}
