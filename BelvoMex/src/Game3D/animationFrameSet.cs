namespace BelvoMex.Game3D {
    /// <summary>
    /// Useful class for storing and passing around frame sets on animated characters voila...
    /// </summary>
    public class animationFrameSet {

        /// <summary>
        /// The first frame of this animation frame set.
        /// </summary>
        public int startFrame;

        /// <summary>
        /// The last frame of this animation frame set.
        /// When animating, start here only after looping through frames between startFrame and endFrame.
        /// </summary>
        public int endFrame;

        /// <summary>
        /// How many times to repeat this animation frame set.
        /// </summary>
        public int animReps;

        /// <summary>
        /// How many frames to skip between each animated frame.
        /// </summary>
        public int animFrameSkip;

        /// <summary>
        /// Class constructor.
        /// </summary>
        /// <param name="startFrame"></param>
        /// <param name="endFrame"></param>
        /// <param name="animReps"></param>
        /// <param name="animFrameSkip"></param>
        public animationFrameSet(int startFrame, int endFrame, int animReps, int animFrameSkip) {
            this.startFrame = startFrame;
            this.endFrame = endFrame;
            this.animReps = animReps;
            this.animFrameSkip = animFrameSkip;
        }

    }
}
