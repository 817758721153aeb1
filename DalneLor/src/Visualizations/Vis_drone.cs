/*
 * A message visual whose constructor loads the drone power-up texture from content into bg.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

using BelvoMex;

namespace DalneLor.Visualizations
{
    public class Vis_drone : messageVis
    {
        public Vis_drone(CalnoNorGame game)
            : base(game)
        {
            bg = game.Content.Load<Texture2D>("vis\\vis_pu_drone");
        }
    }
}
