using Microsoft.Xna.Framework.Graphics;
using BelvoMex;

namespace DalneLor.Visualizations
{
    /// <summary>
    /// Message screen for the laser power-up; it only sets its background texture.
    /// </summary>
    public class Vis_laser : messageVis
    {
        public Vis_laser(CalnoNorGame game) : base(game)
        {
            bg = game.Content.Load<Texture2D>("vis\\vis_pu_laser");
        }
    }
}
