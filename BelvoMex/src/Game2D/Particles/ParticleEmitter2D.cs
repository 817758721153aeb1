/*
 * Spawns and runs a pool of 2D particles around a position the caller passes to Update and Draw
 * each frame. Settings live in public fields set through the set methods. Each new particle gets a
 * snapshot of them plus the shared Random, so a change reaches only particles spawned afterwards.
 * Particles sit in a ring buffer: pars is the next write index and wraps back to overwrite the
 * oldest slot, while totalPars counts every particle ever emitted to enforce the overall limit.
 * Optional trails are still, fading copies held in a second ring buffer. Update moves trails, then
 * emits, then moves particles, and Draw also works out whether the emitter has finished.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using BelvoMex.Game2D;
using BelvoMex;
using BelvoMex.Game2D.Platformer;
using BelvoMex.Menu;

namespace BelvoMex.Game2D.Particles
{
    //A Particle Emitter
    public class ParticleEmitter2D
    {

        /// <summary>
        /// Passed to every particle it creates, and its Content loads the texture.
        /// </summary>
        public CalnoNorGame calnoNor;

        //Source
        public Texture2D tex;

        //Particle options
        public bool followEmitter;
        public bool additive;

        /// <summary>
        /// Per-frame values handed unchanged to each new particle.
        /// </summary>
        public float terminalDropSpeed;
        public float gravity;

        public int minNumOfParticles;
        /// <summary>
        /// Total particles the emitter ever emits. 0 means no limit.
        /// </summary>
        public int maxNumOfParticles;
        /// <summary>
        /// Number of slots Update and Draw walk. A new particle past this count overwrites the
        /// oldest slot.
        /// </summary>
        public int maxNumOfParticlesOnScreen;

        /// <summary>
        /// Frames between bursts, drawn with Random.Next, so maxDelay itself is never chosen.
        /// </summary>
        public int minDelay;
        public int maxDelay;

        public int minParticleClusterSize;
        public int maxParticleClusterSize;

        /// <summary>
        /// A minimum of 0 makes the particles untimed.
        /// </summary>
        public int minLifeOfParticle;
        public int maxLifeOfParticle;

        public float minFadeInSpeed;
        public float maxFadeInSpeed;

        public float minFadeOutSpeed;
        public float maxFadeOutSpeed;

        public bool destroyWhenFaded;

        /// <summary>
        /// Logical units per frame.
        /// </summary>
        public float minSpeed;
        public float maxSpeed;

        /// <summary>
        /// Degrees, where 0 points up and 90 points right.
        /// </summary>
        public float minDirection;
        public float maxDirection;

        public float terminalSpeed;

        /// <summary>
        /// A per-frame multiplier. A minimum of 0 turns acceleration off for the particles.
        /// </summary>
        public float minAcceleration;
        public float maxAcceleration;

        public bool destroyWhenStopped;

        /// <summary>
        /// Degrees per frame. A minimum of 0 leaves the particles unrotated.
        /// </summary>
        public float minRotateSpeed;
        public float maxRotateSpeed;

        public float minScale;
        public float maxScale;

        /// <summary>
        /// Added to the emitter position, or used alone for following particles.
        /// </summary>
        public Vector2 emitterOffset;
        public Vector2 minEmitterSize;
        public Vector2 maxEmitterSize;

        public bool trails;
        /// <summary>
        /// Multiplies a particle's alpha at the moment a trail is copied from it.
        /// </summary>
        public float trailAlpha;
        /// <summary>
        /// Per-frame fade-out speed for each trail.
        /// </summary>
        public float trailFade;
        public int maxNumOfTrailingPars;

        /// <summary>
        /// Set by Draw, not by Update.
        /// </summary>
        public bool destroyed;

        /// <summary>
        /// Starts at 0, so the first Update drops it to -1 and emits at once.
        /// </summary>
        public int delaycounter;

        /// <summary>
        /// These flags are passed through to each particle's constructor.
        /// </summary>
        public bool scattered;
        public bool reversed;
        public bool rotateAroundCenter;
        public float rotateAroundCenterSpeed;

        //The particles
        protected Particle2DBasic[] par;

        /// <summary>
        /// Allocated only when trails are switched on, and stays null otherwise.
        /// </summary>
        protected Particle2DBasic[] trailingPar;

        /// <summary>
        /// Next slot in par to write, wrapping to 0 at maxNumOfParticlesOnScreen.
        /// </summary>
        protected int pars;
        /// <summary>
        /// Never decremented, so once it reaches a non-zero maxNumOfParticles the emitter stops for
        /// good.
        /// </summary>
        protected int totalPars;
        /// <summary>
        /// Next slot in trailingPar to write, wrapping like pars.
        /// </summary>
        protected int tPars;
        protected int totalTPars;
        /// <summary>
        /// Number of frames skipped between trail drops.
        /// </summary>
        protected int trailDelay;
        protected int trailDelayCounter;

        //RN
        private Random rn;

        #region Constructors

        /// <summary>
        /// The particle buffer is sized here. setNumOfParticles grows it for a larger on-screen
        /// maximum; a smaller one only changes how much of it Update and Draw walk.
        /// </summary>
        public ParticleEmitter2D(CalnoNorGame game, String spr_tex, int minNumOfParticles, int maxNumOfParticles, int maxNumOfParticlesOnScreen, Random rn)
        {
            calnoNor = game;
            // spr_tex is the name of a content asset loaded through the game's ContentManager.
            setTexture(game, spr_tex);

            // Must exist before setNumOfParticles runs, because that method reads par.Length.
            par = new Particle2DBasic[maxNumOfParticlesOnScreen];
            additive = false;
            followEmitter = false;
            this.terminalDropSpeed = 0f;
            this.gravity = 0f;
            setNumOfParticles(minNumOfParticles, maxNumOfParticles, maxNumOfParticlesOnScreen);
            // The first burst comes at once, and later bursts come every 1 to 4 frames.
            setDelay(1, 5);
            setClusterSize(1, 1);
            // Random.Next(500, 500) returns 500, so every particle lives exactly 500 frames.
            setLife(500, 500);
            // Zero fade speeds keep alpha at 1 for the particle's whole life.
            setFade(0f, 0f, 0f, 0f, false);
            setSpeed(1.0f, 5.0f);
            // With the defaults, each particle picks a direction anywhere from 0 to 359.
            setDirection(0f, 359f);
            // A factor of 0 turns acceleration off, and terminalSpeed 5 is kept for when it is
            // set.
            setAcceleration(0f, 0f, 5f, false);
            SetRotation(0f, 0f);
            setScale(1f, 1f);
            setEmitterOffset(0, 0);
            // A zero size starts every particle exactly at the offset.
            setEmitterSize(0, 0);
            this.rn = rn;

            // Leaves trailingPar null until setTrails is called.
            trails = false;

            scattered = true;
            reversed = false;
            rotateAroundCenter = false;
        }

        /// <summary>
        /// Copies another emitter's settings but starts with empty buffers and zero counters, so
        /// the copy emits from scratch. It shares the source's texture and Random.
        /// </summary>
        public ParticleEmitter2D(CalnoNorGame game, ParticleEmitter2D pe)
        {
            calnoNor = game;

            tex = pe.tex;

            additive = pe.additive;

            followEmitter = pe.followEmitter;
            this.terminalDropSpeed = pe.terminalDropSpeed;
            this.gravity = pe.gravity;

            minNumOfParticles = pe.minNumOfParticles;
            maxNumOfParticles = pe.maxNumOfParticles;
            maxNumOfParticlesOnScreen = pe.maxNumOfParticlesOnScreen;

            minDelay = pe.minDelay;
            maxDelay = pe.maxDelay;

            minParticleClusterSize = pe.minParticleClusterSize;
            maxParticleClusterSize = pe.maxParticleClusterSize;

            minLifeOfParticle = pe.minLifeOfParticle;
            maxLifeOfParticle = pe.maxLifeOfParticle;

            minFadeInSpeed = pe.minFadeInSpeed;
            maxFadeInSpeed = pe.maxFadeInSpeed;

            minFadeOutSpeed = pe.minFadeOutSpeed;
            maxFadeOutSpeed = pe.maxFadeOutSpeed;

            destroyWhenFaded = pe.destroyWhenFaded;

            minSpeed = pe.minSpeed;
            maxSpeed = pe.maxSpeed;

            minDirection = pe.minDirection;
            maxDirection = pe.maxDirection;

            minAcceleration = pe.minAcceleration;
            maxAcceleration = pe.maxAcceleration;

            destroyWhenStopped = pe.destroyWhenStopped;
            terminalSpeed = pe.terminalSpeed;

            minRotateSpeed = pe.minRotateSpeed;
            maxRotateSpeed = pe.maxRotateSpeed;

            minScale = pe.minScale;
            maxScale = pe.maxScale;

            emitterOffset = pe.emitterOffset;
            minEmitterSize = pe.minEmitterSize;
            maxEmitterSize = pe.maxEmitterSize;

            // A fresh empty buffer sized from the copied maximum, so no particles come across.
            par = new Particle2DBasic[maxNumOfParticlesOnScreen];

            trails = pe.trails;
            trailFade = pe.trailFade;
            trailAlpha = pe.trailAlpha;
            maxNumOfTrailingPars = pe.maxNumOfTrailingPars;
            // trailDelay is protected and has no setter of its own, so it is copied directly.
            trailDelay = pe.trailDelay;

            scattered = pe.scattered;
            reversed = pe.reversed;
            rotateAroundCenter = pe.rotateAroundCenter;
            rotateAroundCenterSpeed = pe.rotateAroundCenterSpeed;

            if (trails)
            {
                // Same size as the source's buffer, but empty.
                trailingPar = new Particle2DBasic[maxNumOfTrailingPars];
            }

            rn = pe.rn;
        }

        #endregion

        public void setNumOfParticles(int minNumOfParticles,
            int maxNumOfParticles, int maxNumOfParticlesOnScreen)
        {
            this.minNumOfParticles = minNumOfParticles;
            this.maxNumOfParticles = maxNumOfParticles;
            this.maxNumOfParticlesOnScreen = maxNumOfParticlesOnScreen;
            // Array.Resize keeps existing particles in their slots. For example, growing from 50
            // to 80 keeps slots 0 to 49 and adds 30 empty ones.
            if (par.Length < maxNumOfParticlesOnScreen) { Array.Resize(ref par, maxNumOfParticlesOnScreen); }
        }

        public void setTexture(CalnoNorGame game, String spr_tex)
        {
            tex = null;
            tex = game.Content.Load<Texture2D>(spr_tex);
        }

        public void setFollowEmitter(bool followEmitter)
        {
            this.followEmitter = followEmitter;
        }

        public void setGravity(float terminalDropSpeed, float gravity)
        {
            this.terminalDropSpeed = terminalDropSpeed;
            this.gravity = gravity;
        }

        public void setDelay(int minDelay, int maxDelay)
        {
            this.minDelay = minDelay;
            this.maxDelay = maxDelay;
        }

        public void setClusterSize(int minParticleClusterSize, int maxParticleClusterSize)
        {
            this.minParticleClusterSize = minParticleClusterSize;
            this.maxParticleClusterSize = maxParticleClusterSize;
        }

        public void setLife(int minLifeOfParticle, int maxLifeOfParticle)
        {
            this.minLifeOfParticle = minLifeOfParticle;
            this.maxLifeOfParticle = maxLifeOfParticle;
        }

        public void setFade(float minFadeInSpeed, float maxFadeInSpeed, float minFadeOutSpeed,
            float maxFadeOutSpeed, bool destroyWhenFaded)
        {
            this.minFadeInSpeed = minFadeInSpeed;
            this.maxFadeInSpeed = maxFadeInSpeed;

            this.minFadeOutSpeed = minFadeOutSpeed;
            this.maxFadeOutSpeed = maxFadeOutSpeed;

            this.destroyWhenFaded = destroyWhenFaded;
        }

        public void setSpeed(float minSpeed, float maxSpeed) 
        {
            this.minSpeed = minSpeed;
            this.maxSpeed = maxSpeed;
        }

        public void setDirection(float minDirection, float maxDirection)
        {
            this.minDirection = minDirection;
            this.maxDirection = maxDirection;
        }

        public void setAcceleration(float minAcceleration, float maxAcceleration, float terminalSpeed, bool destroyWhenStopped)
        {
            this.minAcceleration = minAcceleration;
            this.maxAcceleration = maxAcceleration;
            this.terminalSpeed = terminalSpeed;
            this.destroyWhenStopped = destroyWhenStopped;
        }

        public void SetRotation(float minRotateSpeed, float maxRotateSpeed)
        {
            this.minRotateSpeed = minRotateSpeed;
            this.maxRotateSpeed = maxRotateSpeed;
        }

        public void setScale(float minScale, float maxScale)
        {
            this.minScale = minScale;
            this.maxScale = maxScale;
        }

        public void setEmitterOffset(int x, int y)
        {
            emitterOffset = new Vector2(x,y);
        }

        public void setEmitterSize(int maxX, int maxY)
        {
            // The area spans from the offset out to (maxX, maxY).
            setEmitterSize(0, 0, maxX, maxY);
        }

        public void setEmitterSize(int minX, int minY, int maxX, int maxY)
        {
            // Particles only scatter between these two corners.
            minEmitterSize = new Vector2(minX, minY);
            maxEmitterSize = new Vector2(maxX, maxY);
        }

        /// <summary>
        /// The trail buffer holds trailsPerParticle entries for each on-screen slot. For example,
        /// 50 slots with 3 trails each gives 150 entries. Call this after setNumOfParticles,
        /// because the size is taken from the current maxNumOfParticlesOnScreen.
        /// </summary>
        public void setTrails(float trailAlpha, float trailFade, int trailsPerParticle, int trailDelay)
        {
            trails = true;
            maxNumOfTrailingPars = maxNumOfParticlesOnScreen * trailsPerParticle;
            // Replaces any earlier buffer, which drops the trails already laid.
            trailingPar = new Particle2DBasic[maxNumOfTrailingPars];
            this.trailDelay = trailDelay;
            this.trailFade = trailFade;
            this.trailAlpha = trailAlpha;
        }

        public void setScattered(bool scattered)
        {
            this.scattered = scattered;
        }

        public void setReversed(bool reversed)
        {
            this.reversed = reversed;
        }

        public void setRotateAroundCenter(bool rotateAroundCenter, float rotateAroundCenterSpeed)
        {
            this.rotateAroundCenter = rotateAroundCenter;
            // Degrees per frame. Each particle converts it to radians.
            this.rotateAroundCenterSpeed = rotateAroundCenterSpeed;
        }

        public virtual void Update(Vector2 pos)
        {
            int i, f, p, q;
            //Go through and move all the Particles
            if (trails)
            {
                // Counts frames since the last trail drop.
                trailDelayCounter++;
                // Trails are laid down only once every trailDelay + 1 frames.
                if (trailDelayCounter > trailDelay)
                {
                    trailDelayCounter = 0;
                    for (i = 0; i < maxNumOfParticlesOnScreen; i++)
                    {
                        // Only live particles leave trails.
                        if ((par[i] != null) && !par[i].destroyed)
                        {
                            if (totalTPars < maxNumOfTrailingPars)
                            {
                                // A trail is a still copy at the particle's current position and
                                // scale. It only fades and is removed when fully faded.
                                trailingPar[tPars++] = new Particle2DBasic(calnoNor, par[i].tex,
                                                                       par[i].pos, false, 0f, 0f,
                                                                       par[i].lifeOfParticle, par[i].lifeOfParticle,
                                                                       0f, 0f, trailFade,
                                                                       trailFade,
                                                                       true,
                                                                       0f, 0f, 0f,
                                                                       0f, 0f, 0f, 0f,
                                                                       false, 0f, 0f,
                                                                       par[i].scale, par[i].scale,
                                                                       Vector2.Zero, Vector2.Zero, Vector2.Zero,
                                                                       true,
                                                                       false, false, 0f, rn);
                                // The trail's life equals the frames its parent has left, because
                                // min and max are both lifeOfParticle. Here its starting alpha of
                                // 1 is overwritten: for example, parent alpha 0.8 with trailAlpha
                                // 0.5 starts the trail at 0.4.
                                trailingPar[tPars - 1].alpha = par[i].alpha * trailAlpha;
                                // Wraps so the next trail overwrites the oldest one.
                                if (tPars >= maxNumOfTrailingPars) { tPars = 0; }
                            }
                        }
                    }
                }
                // Trails fade every frame, not only on frames when they are dropped.
                for (f = 0; f < maxNumOfTrailingPars; f++)
                {
                    if (trailingPar[f] != null)
                    {
                        trailingPar[f].Update();
                    }
                }
            }

            // A maxNumOfParticles of 0 means emit without limit. Otherwise, emitting stops once
            // totalPars reaches the maximum.
            if ((totalPars < maxNumOfParticles) || (maxNumOfParticles == 0))
            {
                // Counts down only while emitting is still allowed.
                delaycounter--;
                if (delaycounter < 1)
                {
                    // Random.Next excludes its upper bound, and the loop bound is redrawn on each
                    // pass, so the cluster size varies. For example, min 1 and max 1 gives 0
                    // particles, so a cluster needs max above min.
                    for (p = 0; p < rn.Next(minParticleClusterSize, maxParticleClusterSize); p++)
                    {
                        // Checked again for each particle, so a burst stops at the limit. For
                        // example, with 3 particles left and a cluster of 5, only 3 are emitted.
                        if ((totalPars < maxNumOfParticles) || (maxNumOfParticles == 0))
                        {
                            totalPars++;
                            // Overwrites whatever particle held slot pars, live or destroyed. For
                            // a following particle, the constructor leaves pos out and keeps it
                            // relative.
                            par[pars++] = new Particle2DBasic(calnoNor, tex, pos, followEmitter, terminalDropSpeed, gravity,
                                                       minLifeOfParticle, maxLifeOfParticle,
                                                       minFadeInSpeed, maxFadeInSpeed,
                                                       minFadeOutSpeed, maxFadeOutSpeed,
                                                       destroyWhenFaded,
                                                       minSpeed, maxSpeed, terminalSpeed,
                                                       minDirection, maxDirection,
                                                       minAcceleration, maxAcceleration,
                                                       destroyWhenStopped,
                                                       minRotateSpeed, maxRotateSpeed,
                                                       minScale, maxScale,
                                                       emitterOffset,
                                                       minEmitterSize,
                                                       maxEmitterSize,
                                                       scattered,
                                                       reversed,
                                                       rotateAroundCenter,
                                                       rotateAroundCenterSpeed,
                                                       rn);
                            // Wraps so the next particle replaces the oldest slot.
                            if (pars >= maxNumOfParticlesOnScreen) { pars = 0; }
                        }
                    }
                    // The next emit comes after minDelay to maxDelay - 1 frames, since Next
                    // excludes the upper bound.
                    delaycounter = rn.Next(minDelay, maxDelay);
                }
            }

            // Destroyed particles are still updated here, and only Draw skips them.
            for (q = 0; q < maxNumOfParticlesOnScreen; q++)
            {
                if (par[q] != null)
                {
                    par[q].Update();
                }
            }
        }

        /// <summary>
        /// Besides drawing, this sets destroyed: it becomes true once no trail or particle is left
        /// alive, and after that nothing more is drawn.
        /// </summary>
        public virtual void Draw(SpriteBatch spriteBatch, Vector2 pos, Vector2 cam)
        {
            if (!destroyed)
            {
                // Starts true and is cleared by any live trail or particle. Before the first emit
                // every slot is null, so a Draw that comes before any emitting Update ends the
                // emitter at once.
                destroyed = true;

                if (trails)
                {
                    for (int i = 0; i < maxNumOfTrailingPars; i++)
                    {
                        if ((trailingPar[i] != null) && (!trailingPar[i].destroyed))
                        {
                            destroyed = false;
                            // Passes the emitter position on for trails, although a trail never
                            // follows its emitter.
                            trailingPar[i].Draw(spriteBatch, pos, cam);
                        }
                    }
                }
                // Trails are drawn first, so under SpriteBatch's deferred order the particles
                // appear over them.
                for (int e = 0; e < maxNumOfParticlesOnScreen; e++)
                {
                    if ((par[e] != null) && (!par[e].destroyed))
                    {
                        destroyed = false;
                        par[e].Draw(spriteBatch, pos, cam);
                    }
                }
            }
        }
    }
}
