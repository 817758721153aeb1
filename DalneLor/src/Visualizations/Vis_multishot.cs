/*
 * Sets the inherited bg to the vis\vis_pu_multishot texture; all other behaviour is inherited from
 * messageVis.
 */
using Microsoft.Xna.Framework.Graphics;
using BelvoMex;

namespace DalneLor.Visualizations
{
    public class Vis_multishot : messageVis
    {
        public Vis_multishot(CalnoNorGame game) : base(game)
        {
            bg = game.Content.Load<Texture2D>("vis\\vis_pu_multishot");
        }
    }
}
