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

        /// <summary>
        /// Starts behind and above lookTo, inside the 1 to 100 depth range that GameObj3D draws with.
        /// </summary>
        public Camera3D(CalnoNorGame game, Vector3 lookTo)
        {
            this.lookTo = lookTo;
            lookFromOffset = new Vector3(0, 10, 20);
            orientation = Vector3.Up;
        }

        /// <summary>
        /// Keeps the up vector a unit vector after the scene has turned the camera.
        /// </summary>
        public void Update(GameTime gameTime)
        {
            if (orientation != Vector3.Zero) { orientation.Normalize(); }
        }
    }
}
