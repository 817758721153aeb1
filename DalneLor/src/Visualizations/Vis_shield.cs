/*
 * Message visualization that only differs from messageVis by loading the vis_pu_shield texture
 * into bg.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using BelvoMex;

namespace DalneLor.Visualizations
{
    public class Vis_shield : messageVis
    {
        public Vis_shield(CalnoNorGame game) : base(game)
        {
            bg = game.Content.Load<Texture2D>("vis\\vis_pu_shield");
        }
    }
}
