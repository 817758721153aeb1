// Stand-in for XNA's video playback (Video, VideoPlayer in Microsoft.Xna.Framework.Media), which
// MonoGame DesktopGL 3.8.1 does not have. A Video loads from a hand-made .xnb that names
// VideoReader and holds no frames; the player "plays" it and every frame it answers is blank
// (one opaque black texel, drawn stretched).
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace Microsoft.Xna.Framework.Media {

    /// <summary>
    /// A video with no frames; it keeps the device its blank frame is made on.
    /// </summary>
    public sealed class Video {

        internal readonly GraphicsDevice graphicsDevice;
        internal Texture2D blankFrame;

        internal Video(GraphicsDevice graphicsDevice) {
            this.graphicsDevice = graphicsDevice;
        }
    }

    /// <summary>
    /// Reads a Video from an .xnb whose object holds nothing beyond the reader index.
    /// </summary>
    public sealed class VideoReader : ContentTypeReader<Video> {

        protected override Video Read(ContentReader input, Video existingInstance) {
            IGraphicsDeviceService graphics = (IGraphicsDeviceService)input.ContentManager.ServiceProvider.GetService(typeof(IGraphicsDeviceService));
            return new Video(graphics.GraphicsDevice);
        }
    }

    public sealed class VideoPlayer {

        private Video video;

        public bool IsLooped { get; set; }

        public void Play(Video video) {
            this.video = video;
        }

        /// <summary>
        /// Ends playback: the player lets go of its video.
        /// </summary>
        public void Stop() {
            video = null;
        }

        /// <summary>
        /// The current frame: always blank. It is made once per video, on first call (from Draw, so
        /// on the thread that owns the device).
        /// </summary>
        public Texture2D GetTexture() {
            if (video.blankFrame == null) {
                video.blankFrame = new Texture2D(video.graphicsDevice, 1, 1);
                video.blankFrame.SetData(new Color[] { Color.Black });
            }
            return video.blankFrame;
        }
    }
}
