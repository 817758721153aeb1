using Microsoft.Xna.Framework;
using BelvoMex;

namespace DalneLor.Visualizations
{
    /// <summary>
    /// A visualization that a PlatformerLevel_IAIS updates and draws behind or over its world;
    /// alldone is set once it has finished.
    /// </summary>
    public class Vis : XDrawableGameComponent
    {
        public bool alldone;

        public Vis(CalnoNorGame game)
            : base(game)
        {
        }

        public virtual void Update(PlatformerLevel_IAIS pl, GameTime gameTime)
        {
            Update(gameTime);
        }

        public virtual void Draw(PlatformerLevel_IAIS pl, GameTime gameTime)
        {
            Draw(gameTime);
        }
    }
}
