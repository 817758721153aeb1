/*
 * Template shared by 3D game elements: one or more models or particle emitters, lists of
 * movements, hit points and collision handlers. Each constructor chooses the model path or the
 * particle path, and both begin with Initialize to create the lists. State that differs between
 * instances, such as the model index and rotation, comes from the GameElement3D passed in. Draw
 * rebuilds the world, view and projection matrices for each effect on every call. Collision checks
 * ask each registered CollisionHandler in turn.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

using BelvoMex.Game3D.Particles;

namespace BelvoMex.Game3D
{
    public class GameObj3D
    {
        public float defaultHealth;

        public string name;
        public Vector3 size;
        /// <summary>
        /// An element chooses one of these models through its modelNum. The list is created only by
        /// InitializeWithModel, so addModel needs an object built with a model constructor.
        /// </summary>
        public List<Model> model;
        public List<ParticleEmitter3D> particleEmitter;
        public bool useModel;
        public bool useParticleEmitter;
        public int colResult;
        public bool destroyOnCollision;
        /// <summary>
        /// Filled by setHitPoints, three integers per point.
        /// </summary>
        public List<Vector3> hitPoint;

        public bool animated;
        public int animReps;
        public int animFrameSkip;

        public int animFrames;
        public bool randomstartframe;
        public bool randomstartmodel;

        public List<Vector3> move;
        public List<Vector3> moveto;
        public bool moveonce;

        public GameObj3D objOnDestroy;
        public Vector3 objOnDestroyOffset;

        public bool additive;
        
        public List<CollisionHandler> collisionHandler;

        public GameObj3D(CalnoNorGame game, string modelName)
        {
            InitializeWithModel(game, modelName, false, 0, 0);
        }

        public GameObj3D(CalnoNorGame game, string modelName, int animReps, int animFrameSkip)
        {
            InitializeWithModel(game, modelName, true, animReps, animFrameSkip);
        }

        public GameObj3D(CalnoNorGame game, ParticleEmitter3D particleEmitter)
        {
            InitializeWithParticle(game, particleEmitter);
        }

        /// <summary>
        /// Creates empty lists and sets defaultHealth to 100. Both Initialize* methods call this
        /// first, so calling one of them again clears any hit points, moves and handlers.
        /// </summary>
        public void Initialize()
        {
            hitPoint = new List<Vector3>();
            move = new List<Vector3>();
            moveto = new List<Vector3>();
            collisionHandler = new List<CollisionHandler>();
            defaultHealth = 100;
        }

        public void InitializeWithModel(CalnoNorGame game, string modelName, bool animated, int animReps, int animFrameSkip)
        {
            this.Initialize();
            Model local_model = game.Content.Load<Model>(modelName);
            this.name = modelName;
            this.model = new List<Model>();
            this.model.Add(local_model);
            this.animated = animated;
            this.animReps = animReps;
            this.animFrameSkip = animFrameSkip;
            this.animFrames = 1;
            // On the model path size is zero; only the particle path takes a size, from the
            // emitter.
            this.size = Vector3.Zero;
            this.randomstartframe = false;
            this.useParticleEmitter = false;
            this.useModel = true;
        }

        public void InitializeWithParticle(CalnoNorGame game, ParticleEmitter3D particleEmitter)
        {
            this.Initialize();
            this.size = particleEmitter.emitterSize;
            this.addParticleEmitter(particleEmitter);
            this.useParticleEmitter = true;
            // additive is copied from this first emitter only; emitters added later do not change
            // it.
            this.additive = particleEmitter.additive;
        }

        public void addModel(CalnoNorGame game, string modelname, bool randomstartmodel)
        {
            // The flag applies to the whole object, not just to this model; the two-argument
            // overload keeps the current value.
            this.randomstartmodel = randomstartmodel;
            this.model.Add(game.Content.Load<Model>(modelname));
        }

        public void addModel(CalnoNorGame game, string modelname)
        {
            this.addModel(game, modelname, this.randomstartmodel);
        }

        public void addParticleEmitter(ParticleEmitter3D particleEmitter)
        {
            if(this.particleEmitter == null)
                this.particleEmitter = new List<ParticleEmitter3D>();
            // A new ParticleEmitter3D built from the argument is stored, not the argument itself.
            this.particleEmitter.Add(new ParticleEmitter3D(particleEmitter));        
            this.useParticleEmitter = true;
        }

        public void setHitPoints(int[] h)
        {
            // Reads x, y, z triples: {1,2,3,4,5,6} gives (1,2,3) and (4,5,6). The length must be a
            // multiple of 3, or the last partial triple indexes past the end of the array and
            // throws.
            for (int i = 0; i < h.Length; i += 3)
            {
                hitPoint.Add(new Vector3(h[i], h[i + 1], h[i + 2]));
            }
        }

        #region Collision

        /// <summary>
        /// True if any handler reports a collision. Every handler is still called after a hit, and
        /// with no handlers the result is false.
        /// </summary>
        public bool collided(GameElement3D el, GameElement3D other)
        {
            bool retcol = false;
            if (collisionHandler.Count > 0)
            {
                for (int i = 0; i < collisionHandler.Count; i++)
                {
                    if (collisionHandler[i].collided(el, other))
                        retcol = true;
                }
            }
            return retcol;
        }

        /// <summary>
        /// Same rule as collided, using each handler's box test.
        /// </summary>
        public bool boxCollided(GameElement3D el, GameElement3D other)
        {
            bool retcol = false;
            if (collisionHandler.Count > 0)
            {
                for (int i = 0; i < collisionHandler.Count; i++)
                {

                    if (collisionHandler[i].boxCollided(el, other))
                    {
                        retcol = true;
                    }
                }
            }
            return retcol;
        }
        #endregion
        #region Movement

        public virtual void addMove(float mx, float my, float mz)
        {
            move.Add(new Vector3(mx, my, mz));
        }

        public virtual void addMoveTo(float mx, float my, float mz)
        {
            moveto.Add(new Vector3(mx, my, mz));
        }

        /// <summary>
        /// Virtual hook; the base version does nothing.
        /// </summary>
        public virtual void Update(GameElement3D el)
        {

        }
        #endregion

        #region Draw

        public void Dispose()
        {
        }

        public void Draw(CalnoNorGame game, GameElement3D el, Vector3 pos, Camera3D cam)
        {
            // Drawing is skipped when pos - cam.lookTo + size has a negative Y, meaning the
            // object's top lies below the camera's look-at point on that axis.
            if ((pos - cam.lookTo + size).Y < 0)
                return;


        if (useModel)
        {
            BasicEffect basicEffect;
            foreach (ModelMesh mm in model[el.modelNum].Meshes)
            {
                foreach (Effect effect in mm.Effects)
                {
                    // The cast requires every effect in the model to be a BasicEffect; any other
                    // effect type throws InvalidCastException.
                    basicEffect = (BasicEffect)effect;
                    // Rotations are kept in degrees and applied X, then Y, then Z, before
                    // translating to pos.
                    basicEffect.World = Matrix.CreateRotationX(MathHelper.ToRadians(el.rot.X)) * Matrix.CreateRotationY(MathHelper.ToRadians(el.rot.Y)) * Matrix.CreateRotationZ(MathHelper.ToRadians(el.rot.Z)) * Matrix.CreateTranslation(pos);
                    basicEffect.Alpha = 1;
                    // 45-degree field of view with near plane 1 and far plane 100, so geometry
                    // more than 100 units from the eye is clipped.
                    basicEffect.Projection =
                        Matrix.CreatePerspectiveFieldOfView(
                        MathHelper.ToRadians(45.0f),
                        game.aspectRatio, 1.0f, 100.0f);
                    // The eye sits at lookTo offset by lookFromOffset and looks at lookTo.
                    basicEffect.View = Matrix.CreateLookAt(
                                           cam.lookFromOffset + cam.lookTo,
                                           cam.lookTo,
                                           cam.orientation);
                    basicEffect.EnableDefaultLighting();
                }
                mm.Draw();
            }
        }
        }

        #endregion
    }
}
