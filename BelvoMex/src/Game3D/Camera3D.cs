using Microsoft.Xna.Framework;

namespace BelvoMex.Game3D
{
    /// <summary>
    /// The camera of a Scene3D: it looks at lookTo from lookTo + lookFromOffset, with orientation as
    /// its up vector.
    /// </summary>
    public class Camera3D
    {
        public Vector3 lookTo;
        public Vector3 lookFromOffset;
        public Vector3 orientation;
        CalnoNorGame game;

        /// <summary>
        /// Starts behind and above lookTo, inside the 1 to 100 depth range that GameObj3D draws with.
        /// </summary>
        public Camera3D(CalnoNorGame game, Vector3 lookTo)
        {
            this.game = game;
            this.lookTo = lookTo;
            lookFromOffset = new Vector3(0, 10, 20);
            orientation = Vector3.Up;
        }

        /// <summary>
        /// Gives the game's effect this view, with the projection GameObj3D draws with, for what is
        /// drawn without a model (the particles of a ParticleEmitter3D).
        /// </summary>
        public void Update(GameTime gameTime)
        {
            game.effect.View = Matrix.CreateLookAt(lookTo + lookFromOffset, lookTo, orientation);
            game.effect.Projection = Matrix.CreatePerspectiveFieldOfView(MathHelper.ToRadians(45.0f), game.aspectRatio, 1.0f, 100.0f);
        }
    }
}
