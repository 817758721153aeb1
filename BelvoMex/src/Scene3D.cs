/*
 * Adds a Camera3D, placed at the origin, to Scene2D. Each Update moves the camera first and then
 * runs the base Update, including its load-thread join.
 */
using BelvoMex.Game3D;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace BelvoMex
{
    public class Scene3D : Scene2D
    {
        public Camera3D cam;

        public Scene3D(CalnoNorGame game, LoadScreen loadScreen)
            : base(game, loadScreen)
        {
            cam = new Camera3D(game, Vector3.Zero);
        }
        public override void Update(GameTime gameTime)
        {
            cam.Update(gameTime);
            base.Update(gameTime);
        }
    }
}
