/*
 * Spawns Particle3DBasic objects into a fixed-size ring buffer, steps each of them once per Update
 * call, and draws the live ones as screen-space sprites in Draw. Each particle copies the
 * emitter's settings and draws its random values when it is built. Changing a setting therefore
 * affects only particles spawned afterwards. The shared state is the par ring and its write index
 * pars, the running total totalPars, the delaycounter wait and the Random instance. Call Update
 * before Draw each frame, because Draw reports the emitter as finished from the particles that
 * Update left behind.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace BelvoMex.Game3D.Particles
{
    /// <summary>
    /// Holds the settings that new particles are randomised within, emits and moves them in Update
    /// and draws them as sprites through the scene camera's view in Draw; subclasses may override
    /// both. Trails are set up here but not drawn.
    /// </summary>
    public class ParticleEmitter3D
    {
    	//EMITTER PROPERTIES
   		public Texture2D tex;
   		public bool followEmitter;
   		public bool additive;
   		public float terminalDropSpeed;
   		public float gravity;
   		//
   		protected Particle3DBasic[] par;
   		/// <summary>
   		/// pars is the next slot to write and wraps to 0 at capacity. totalPars counts every
   		/// particle ever spawned and is compared against maxNumOfParticles.
   		/// </summary>
   		protected int pars;
   		protected int totalPars;
   		//PARTICLE SPAWN PROPERTIES
   		public int minNumOfParticles, maxNumOfParticles, maxNumOfParticlesOnScreen;
   		/// <summary>
   		/// Delays count Update calls and are drawn with Random.Next(min, max), whose upper bound is
   		/// exclusive, so the defaults 1 and 5 give a wait of 1 to 4 calls.
   		/// </summary>
   		public int minDelay, maxDelay;
   		/// <summary>
   		/// Drawn the same way, so equal bounds give exactly that many: the default 1 and 1 emits
   		/// one particle per cluster.
   		/// </summary>
   		public int minParticleClusterSize, maxParticleClusterSize;
   		//
   		public int minLifeOfParticle, maxLifeOfParticle;
   		/// <summary>
   		/// These are alpha changes per Update. A minimum of 0 turns that fade off whatever the
   		/// maximum is.
   		/// </summary>
   		public float minFadeInSpeed, maxFadeInSpeed, minFadeOutSpeed, maxFadeOutSpeed;
   		public bool destroyWhenFaded;
   		public float minSpeed, maxSpeed;
   		/// <summary>
   		/// Degrees, turned into x and y velocity in the particle, so the default 0 to 359 sends
   		/// particles in any direction in the xy plane.
   		/// </summary>
   		public float minDirection, maxDirection;
   		public float terminalSpeed;
   		/// <summary>
   		/// Per-update speed multiplier. A minimum of 0 leaves particles at constant speed.
   		/// </summary>
   		public float minAcceleration, maxAcceleration;
   		public bool destroyWhenStopped;
   		public float minRotateSpeed, maxRotateSpeed;
   		public float minScale, maxScale;
   		/// <summary>
   		/// Each emitterSize component is cast to int and used as an exclusive random bound, so a
   		/// size of 10 adds an offset of 0 to 9 on that axis on top of emitterOffset.
   		/// </summary>
   		public Vector3 emitterOffset, emitterSize;
   		//MISC
   		public bool trails;
   		public float trailAlpha;
   		public float trailFade;
   		/// <summary>
   		/// Filled in only by setTrails or the copy constructor. Update and Draw here never read
   		/// these fields.
   		/// </summary>
   		protected Particle3DBasic[] trailingPar;
   		protected int tPars;
   		protected int totalTPars;
   		public int maxNumOfTrailingPars;
   		protected int trailDelay, trailDelayCounter;
   		
   		public bool destroyed;
   		/// <summary>
   		/// Starts at 0, so the first Update call decrements it below 1 and emits at once.
   		/// </summary>
   		public int delaycounter;
   		/// <summary>
   		/// Shared with every particle built here and with any emitter copied from this one.
   		/// </summary>
   		private Random rn;
   		
        public ParticleEmitter3D(CalnoNorGame game, String spr_tex, int minNumOfParticles, int maxNumOfParticles, int maxNumOfParticlesOnScreen,
        														  Random rn)
        {
        	setTexture(game, spr_tex);
        	// Capacity is fixed at construction; changing maxNumOfParticlesOnScreen later does not
        	// resize the array.
        	this.par = new Particle3DBasic[maxNumOfParticlesOnScreen];
        	
        	//DEFAULT particle emitter properties
        	additive = false;
   			followEmitter = false;
   			terminalDropSpeed = 0f;
   			gravity = 0f;
   			
   			//DEFAULT particle spawn properties
   			this.minNumOfParticles = minNumOfParticles;
   			this.maxNumOfParticles = maxNumOfParticles;
   			this.maxNumOfParticlesOnScreen = maxNumOfParticlesOnScreen;
   			minDelay = 1;
   			maxDelay = 5;
   			minParticleClusterSize = 1;
   			maxParticleClusterSize = 1;
   			// With these defaults each particle moves 1 to 5 units per update, at full alpha, for
   			// 500 updates.
   			minLifeOfParticle = 500;
   			maxLifeOfParticle = 500;
   			minFadeInSpeed = 0f;
   			maxFadeInSpeed = 0f;
   			minFadeOutSpeed = 0f;
   			maxFadeOutSpeed = 0f;
   			destroyWhenFaded = false;
   			minSpeed = 1f;
   			maxSpeed = 5f;
   			minDirection = 0;
   			maxDirection = 359;
   			minAcceleration = 0f;
   			maxAcceleration = 0f;
   			destroyWhenStopped = false;
   			terminalSpeed = 5f;
   			minRotateSpeed = 0f;
   			maxRotateSpeed = 0f;
   			minScale = 1f;
   			maxScale = 1f;
   			emitterOffset = Vector3.Zero;
   			emitterSize = Vector3.Zero;
   			
   			this.rn = rn;
   			trails = false;
        }
        
        /// <summary>
        /// Copies the settings into new, empty particle arrays. The texture and Random instance are
        /// shared with the source emitter.
        /// </summary>
        public ParticleEmitter3D(ParticleEmitter3D pe)
        {
        	tex = pe.tex;
   			additive = pe.additive;
   			followEmitter = pe.followEmitter;
   			terminalDropSpeed = pe.terminalDropSpeed;
   			gravity = pe.gravity;
   			
   			//DEFAULT particle spawn properties
   			minNumOfParticles = pe.minNumOfParticles;
   			maxNumOfParticles = pe.maxNumOfParticles;
   			maxNumOfParticlesOnScreen = pe.maxNumOfParticlesOnScreen;
   			minDelay = pe.minDelay;
   			maxDelay = pe.maxDelay;
   			minParticleClusterSize = pe.minParticleClusterSize;
   			maxParticleClusterSize = pe.maxParticleClusterSize;
   			minLifeOfParticle = pe.minLifeOfParticle;
   			maxLifeOfParticle = pe.maxLifeOfParticle;
   			minFadeInSpeed  = pe.minFadeInSpeed;
   			maxFadeInSpeed = pe.maxFadeInSpeed;
   			minFadeOutSpeed= pe.minFadeOutSpeed;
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
   			emitterSize = pe.emitterSize;
   			
   			// The array is sized from the copied capacity. pars, totalPars and delaycounter start
   			// at zero, so the copy begins emitting from scratch rather than continuing the
   			// source's run.
   			par = new Particle3DBasic[maxNumOfParticlesOnScreen];
        	
   			trails = pe.trails;
   			trailFade = pe.trailFade;
   			trailAlpha = pe.trailAlpha;
   			maxNumOfTrailingPars = pe.maxNumOfTrailingPars;
   			// trailDelayCounter and tPars are not copied and start at zero.
   			trailDelay = pe.trailDelay;
   			// Trail storage is only allocated when trails are enabled on the source.
   			if(trails)
   				trailingPar = new Particle3DBasic[maxNumOfTrailingPars];
   			rn = pe.rn;
        }

        /// <summary>
        /// Loads through the game's ContentManager, which returns one shared instance per asset
        /// name.
        /// </summary>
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

        public void setFade(float minFadeInSpeed, float maxFadeInSpeed, float minFadeOutSpeed, float maxFadeOutSpeed, bool destroyWhenFaded)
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
        	this.maxDirection =  maxDirection;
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
        
        /// <summary>
        /// Whole-unit values only; the Vector3 field itself can still be set directly.
        /// </summary>
        public void setEmitterOffset(int x, int y, int z)
        {
        	emitterOffset =  new Vector3(x, y, z);
        }
        
        public void setEmitterSize(int x, int y, int z)
        {
        	emitterSize =  new Vector3(x, y, z);
        }

        public void setTrails(float trailAlpha, float trailFade, int mult, int trailDelay)
        {
        	trails = true;
        	// Example: 50 on-screen particles with mult 3 allow 150 trail particles.
        	maxNumOfTrailingPars = maxNumOfParticlesOnScreen * mult;
        	// A new array replaces any earlier one, so calling this again drops trail particles
        	// that were already stored.
        	trailingPar = new Particle3DBasic[maxNumOfTrailingPars];
        	this.trailDelay = trailDelay;
        	this.trailFade = trailFade;
        	this.trailAlpha = trailAlpha;
        }
        
        /// <summary>
        /// As in ParticleEmitter2D: after each random delay a cluster is emitted at pos (a
        /// maxNumOfParticles of 0 emits without limit, and new particles overwrite the oldest once
        /// maxNumOfParticlesOnScreen are out), then every particle moves one step.
        /// </summary>
        public virtual void Update(Vector3 pos)
        {
            // Emission stops for good once the total reaches the cap, while existing particles
            // keep moving below.
            if ((totalPars < maxNumOfParticles) || (maxNumOfParticles == 0))
            {
                delaycounter--;
                if (delaycounter < 1)
                {
                    // The loop test also checks the cap, so a cluster is cut short when the total
                    // runs out partway through.
                    for (int p = 0; p < rn.Next(minParticleClusterSize, maxParticleClusterSize) && ((totalPars < maxNumOfParticles) || (maxNumOfParticles == 0)); p++)
                    {
                        totalPars++;
                        // A following particle ignores pos here and stores only its offset. Draw
                        // adds the emitter position back later.
                        par[pars++] = new Particle3DBasic(tex, pos, followEmitter, terminalDropSpeed, gravity,
                                                          minLifeOfParticle, maxLifeOfParticle,
                                                          minFadeInSpeed, maxFadeInSpeed, minFadeOutSpeed, maxFadeOutSpeed, destroyWhenFaded,
                                                          minSpeed, maxSpeed, terminalSpeed, minDirection, maxDirection,
                                                          minAcceleration, maxAcceleration, destroyWhenStopped,
                                                          minRotateSpeed, maxRotateSpeed, minScale, maxScale,
                                                          emitterOffset, emitterSize, rn);
                        // With a capacity of 50, after slot 49 the index returns to 0, and the
                        // next spawn replaces the particle in slot 0 whether or not it has
                        // finished.
                        if (pars >= maxNumOfParticlesOnScreen) { pars = 0; }
                    }
                    // Each delay is drawn afresh, so the gaps between clusters vary.
                    delaycounter = rn.Next(minDelay, maxDelay);
                }
            }

            for (int q = 0; q < maxNumOfParticlesOnScreen; q++)
            {
                // Destroyed particles are still stepped here; only Draw skips them.
                if (par[q] != null) { par[q].Update(); }
            }
        }
        
        /// <summary>
        /// Draws each live particle centred where the view that the scene's Camera3D gave the game's
        /// effect projects it (a following particle is stored relative to pos); cam, the camera's
        /// eye, is already in that view. As in ParticleEmitter2D, destroyed becomes true once no
        /// particle is left, and after that nothing more is drawn.
        /// </summary>
        public virtual void Draw(CalnoNorGame game, Vector3 pos, Vector3 cam)
        {
            if (!destroyed)
            {
                // The flag is assumed true and cleared by the first live particle found. Once it
                // stays true, this method skips everything, even if Update spawns new particles
                // later.
                destroyed = true;
                for (int e = 0; e < maxNumOfParticlesOnScreen; e++)
                {
                    if ((par[e] != null) && (!par[e].destroyed))
                    {
                        destroyed = false;
                        // Project with an identity world matrix maps the world position to
                        // viewport pixels. Only X and Y are used, so depth does not order or cull
                        // the sprites.
                        Vector3 v = game.device.Viewport.Project((par[e].followEmitter) ? pos + par[e].pos : par[e].pos, game.effect.Projection, game.effect.View, Matrix.Identity);
                        (additive ? game.additiveBatch : game.alphaBatch).Draw(par[e].tex, new Vector2(v.X, v.Y), null, Color.White * par[e].alpha, par[e].rotation,
                            new Vector2(par[e].tex.Width, par[e].tex.Height) * 0.5f, par[e].scale * game.screenScalerTextureToPhysical, SpriteEffects.None, 0);
                    }
                }
            }
        }
    }
}
