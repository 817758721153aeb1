using Microsoft.Xna.Framework.Graphics;
using BelvoMex;

namespace DalneLor.Visualizations
{
    /// <summary>
    /// Message screen for new platforms appearing in the level; it only sets its background texture.
    /// </summary>
    public class Vis_new_platform : messageVis
    {
        public Vis_new_platform(CalnoNorGame game) : base(game)
        {
            bg = game.Content.Load<Texture2D>("vis\\vis_new_platform");
        }
    }
}
