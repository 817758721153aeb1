/*
 * Sets the inherited bg to the texture loaded from vis\vis_armada_destroyed; everything else comes
 * from messageVis.
 */
using Microsoft.Xna.Framework.Graphics;
using BelvoMex;

namespace DalneLor.Visualizations
{
    public class Vis_armada_destroyed : messageVis
    {

        public Vis_armada_destroyed(CalnoNorGame game) : base(game)
        {
            bg = game.Content.Load<Texture2D>("vis\\vis_armada_destroyed");
        }
    }
}
