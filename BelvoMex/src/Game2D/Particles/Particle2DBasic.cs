/*
 * Simulates one particle frame by frame. The constructor draws every random quantity once from the
 * supplied Random: start position, life, fade rates, velocity, acceleration factor, spin and
 * scale. It also sets flags for which behaviours are active. Each Update then applies movement,
 * orbiting, gravity, acceleration, spin, the life countdown and fading, always in that order.
 * Destroy only raises the destroyed flag, and Draw does not check it. Draw converts the logical
 * position to screen space with the game's two scalers, adding the emitter position first when the
 * particle follows its emitter.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace BelvoMex.Game2D.Particles
{
    /// <summary>
    /// One 2D particle, with all random values fixed at spawn and advanced once per Update call
    /// (the 2D sibling of Particle3DBasic).
    /// </summary>
    public class Particle2DBasic
    {
        /// <summary>
        /// Supplies the screenScalerLogicalToPhysical and screenScalerTextureToPhysical factors
        /// that Draw multiplies by.
        /// </summary>
        private CalnoNorGame calnoNor;
        /// <summary>
        /// When true, pos is relative to the emitter, and Draw adds the emitter position it is
        /// given every frame.
        /// </summary>
        public bool followEmitter;
        public Vector2 pos;
        public float rotation;
        public Texture2D tex;
        private float terminalDropSpeed;
        private float gravity;
        /// <summary>
        /// Frames left to live. It counts down only when timed is set, so an untimed particle keeps
        /// 0 here.
        /// </summary>
        public int lifeOfParticle;
        /// <summary>
        /// Alpha units added or removed per frame.
        /// </summary>
        private float fadeInSpeed, fadeOutSpeed;
        /// <summary>
        /// Velocity in logical units per frame, with y growing downward.
        /// </summary>
        private Vector2 speed;
        /// <summary>
        /// Scalar speed kept apart from speed so acceleration can be compared with terminalSpeed.
        /// Gravity changes speed but never rawSpeed.
        /// </summary>
        private float rawSpeed;
        private float terminalSpeed;
        private float acceleration;
        private float rotateSpeed;
        public float scale;
        public float alpha;
        /// <summary>
        /// Records that a fade out was asked for, so it can begin once the fade in reaches alpha 1.
        /// </summary>
        private bool fadeOut;
        private bool isFadingIn;
        private bool isFadingOut;
        private bool rotating;
        private bool accelerating;
        private bool timed;
        private bool destroyWhenFaded;
        private bool destroyWhenStopped;
        private bool rotateAroundCenter;
        private float rotateAroundCenterSpeed;
        /// <summary>
        /// Start point before any scatter, and the pivot that rotateAroundCenter orbits.
        /// </summary>
        private Vector2 center;
        public bool destroyed;

        /// <summary>
        /// A scattered particle starts anywhere between the emitter's minimum and maximum size from
        /// the offset, otherwise at the minimum size. A reversed particle starts where its life would
        /// have carried it and moves back toward the emitter.
        /// </summary>
        public Particle2DBasic(CalnoNorGame game, Texture2D tex, Vector2 pos, bool followEmitter, float terminalDropSpeed, float gravity,
                                int minLifeOfParticle, int maxLifeOfParticle,
                                float minFadeInSpeed, float maxFadeInSpeed, float minFadeOutSpeed, float maxFadeOutSpeed, bool destroyWhenFaded,
                                float minSpeed, float maxSpeed, float terminalSpeed, float minDirection, float maxDirection,
                                float minAcceleration, float maxAcceleration, bool destroyWhenStopped,
                                float minRotateSpeed, float maxRotateSpeed,
                                float minScale, float maxScale,
                                Vector2 emitterOffset, Vector2 minEmitterSize, Vector2 maxEmitterSize,
                                bool scattered, bool reversed, bool rotateAroundCenter, float rotateAroundCenterSpeed, Random rn)
        {
            calnoNor = game;
            alpha = 1f;
            this.tex = tex;
            this.followEmitter = followEmitter;
            this.terminalDropSpeed = terminalDropSpeed;
            this.gravity = gravity;

            // A following particle is stored relative to the emitter, so it starts at the offset only.
            center = ((followEmitter) ? Vector2.Zero : pos) + emitterOffset;
            // An unscattered particle sits at the minimum-size corner. For example, center
            // (100,50) with min (10,0) starts at (110,50).
            this.pos = center + minEmitterSize;
            if (scattered)
            {
                // Each axis adds a uniform fraction of its size range. For example, min X 0 and
                // max X 40 adds 0 up to just under 40.
                this.pos += new Vector2((float)rn.NextDouble() * (maxEmitterSize.X - minEmitterSize.X), (float)rn.NextDouble() * (maxEmitterSize.Y - minEmitterSize.Y));
            }

            if (minLifeOfParticle > 0) //if you enter 0 then the particle will live forever
            {
                timed = true;
                // Random.Next excludes max, so life runs from min to max - 1. Equal bounds give
                // exactly min, and max below min makes Next throw ArgumentOutOfRangeException.
                lifeOfParticle = rn.Next(minLifeOfParticle, maxLifeOfParticle);
            }

            if (minFadeInSpeed > 0)
            {
                isFadingIn = true;
                alpha = 0f;
                // Uniform in [min, max). For example, min 0.01 and max 0.03 reaches full alpha in
                // roughly 34 to 100 frames.
                fadeInSpeed = (float)(rn.NextDouble() * (maxFadeInSpeed - minFadeInSpeed)) + minFadeInSpeed;
            }

            if (minFadeOutSpeed > 0)
            {
                // When fading in, the fade out is held until alpha reaches 1.
                if (!isFadingIn)
                    isFadingOut = true;
                fadeOut = true;
                fadeOutSpeed = (float)(rn.NextDouble() * (maxFadeOutSpeed - minFadeOutSpeed)) + minFadeOutSpeed;
            }

            // Angles are in degrees with 0 pointing up, since y is negated.
            float direction = MathHelper.ToRadians((float)(rn.NextDouble() * (maxDirection - minDirection)) + minDirection);
            rawSpeed = (float)(rn.NextDouble() * (maxSpeed - minSpeed) + minSpeed);
            // For example, direction 90 gives (raw, 0) and moves right, and 180 gives (0, raw) and
            // moves down.
            speed = new Vector2(rawSpeed * (float)Math.Sin(direction), -rawSpeed * (float)Math.Cos(direction));

            if (reversed)
            {
                // Shifts the start by the straight-line distance covered in lifeOfParticle frames
                // at this speed. For example, speed (2,0) and life 50 shift it by (100,0). An
                // untimed particle has life 0 and is not shifted.
                this.pos += speed * lifeOfParticle;
                speed = -speed;
            }

            if (minAcceleration > 0)
            {
                accelerating = true;
                // A per-frame multiplier applied in Update.
                acceleration = (float)(rn.NextDouble() * (maxAcceleration - minAcceleration)) + minAcceleration;
            }
            this.terminalSpeed = terminalSpeed;

            if (minRotateSpeed > 0)
            {
                rotating = true;
                // Stored as radians per frame.
                rotateSpeed = MathHelper.ToRadians((float)(rn.NextDouble() * (maxRotateSpeed - minRotateSpeed)) + minRotateSpeed);
            }

            scale = (float)(rn.NextDouble() * (maxScale - minScale)) + minScale;

            this.destroyWhenFaded = destroyWhenFaded;
            this.destroyWhenStopped = destroyWhenStopped;
            this.rotateAroundCenter = rotateAroundCenter;
            // Converted once from degrees per frame.
            this.rotateAroundCenterSpeed = MathHelper.ToRadians(rotateAroundCenterSpeed);
        }

        public void Update()
        {
            // Moves by the velocity from before this frame's gravity and acceleration changes.
            pos += speed;
            if (rotateAroundCenter)
            {
                // Rotates the offset from center by a fixed angle each frame. Because y grows
                // downward, a positive speed turns clockwise on screen. For example, an offset of
                // (10,0) at 90 degrees becomes (0,10).
                pos = center + Vector2.Transform(pos - center, Matrix.CreateRotationZ(rotateAroundCenterSpeed));
            }

            if (gravity != 0)
            {
                speed.Y += gravity;
                // Only downward speed is capped. For example, gravity 0.2 and terminalDropSpeed 3
                // raise speed.Y by 0.2 a frame until it holds at 3.
                if (speed.Y > terminalDropSpeed)
                {
                    speed.Y = terminalDropSpeed;
                }
            }

            // Runs only while rawSpeed is still under terminalSpeed, whichever way the factor
            // pushes it.
            if (accelerating && rawSpeed < terminalSpeed)
            {
                // Acceleration is a multiplier, so values below 1 slow the particle and above 1 speed it up.
                rawSpeed *= acceleration;
                speed *= acceleration;
                if (rawSpeed > terminalSpeed)
                {
                    // Scales the velocity back so its size equals terminalSpeed. For example, raw
                    // 4.8 times a factor of 1.1 gives 5.28, so with terminal 5 the velocity is
                    // multiplied by 5/5.28.
                    speed = speed * (terminalSpeed / rawSpeed);
                    accelerating = false;
                }
                // For example, raw 1 with factor 0.5 goes 0.5, 0.25, 0.125, 0.0625 and is
                // destroyed on the fourth frame.
                if (rawSpeed < .1f && destroyWhenStopped)
                {
                    Destroy();
                }
            }

            if (rotating)
            {
                rotation += rotateSpeed;
            }

            if (timed)
            {
                // A particle with life 1 is destroyed on its first Update.
                lifeOfParticle--;
                if (lifeOfParticle < 1)
                {
                    Destroy();
                }
            }

            // The else keeps the fade in and the fade out from ever running in the same frame.
            if (isFadingIn)
            {
                alpha += fadeInSpeed;
                if (alpha > 1f)
                {
                    alpha = 1f;
                    isFadingIn = false;
                    if (fadeOut)
                        isFadingOut = true;
                }
            }
            else if (isFadingOut)
            {
                // Without destroyWhenFaded, the particle stays at alpha 0 until its life ends, if
                // it has one.
                alpha -= fadeOutSpeed;
                if (alpha < 0f)
                {
                    alpha = 0f;
                    isFadingOut = false;
                    if (destroyWhenFaded)
                        Destroy();
                }
            }
        }

        /// <summary>
        /// Only marks the particle. The emitter still calls Update on every non-null slot,
        /// destroyed or not.
        /// </summary>
        public void Destroy()
        {
            destroyed = true;
        }

        /// <summary>
        /// Draws the texture centred on the particle; pos is the emitter's, used when following it.
        /// </summary>
        public void Draw(SpriteBatch spriteBatch, Vector2 pos, Vector2 cam)
        {
            // Subtracts cam in logical units before scaling. For example, pos (200,100), cam
            // (150,0) and a scaler of 2 draw at (100,200).
            Vector2 vpos = ((followEmitter) ? pos + this.pos : this.pos) - cam;
            // The origin at half the texture size makes rotation and scale act around the
            // texture's centre.
            spriteBatch.Draw(tex, vpos * calnoNor.screenScalerLogicalToPhysical, null, Color.White * alpha, rotation,
                new Vector2(tex.Width, tex.Height) * 0.5f, scale * calnoNor.screenScalerTextureToPhysical, SpriteEffects.None, 0);
        }
    }
}
