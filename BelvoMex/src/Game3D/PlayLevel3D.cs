/*
 * Holds a 3D level as fixed arrays of object templates and placed elements, which derived levels
 * fill through Obj, ParticleEmitterObj and El. Each El call places an element using either the
 * most recently added object or one found by name, scaled by gridSize. Every frame, Update and
 * Draw run over the first els elements, drawing them with the scene's camera, and then defer to
 * the base scene.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using BelvoMex.Game3D.Particles;

namespace BelvoMex.Game3D
{
    public class PlayLevel3D : Scene3D
    {
        public GameObj3D[] obj;
        public GameElement3D[] el;
        public int objs, els, fxs;
        public Vector3 gridSize;


        public PlayLevel3D(CalnoNorGame game, LoadScreen loadScreen)
            : base(game, loadScreen)
        {
            // Capacities are fixed at 50 objects and 1000 elements; objs and els count the filled
            // slots. Adding beyond these capacities throws IndexOutOfRangeException.
            obj = new GameObj3D[50];
            el = new GameElement3D[1000];
            objs = 0;
            els = 0;
            fxs = 0;
            // El coordinates are multiplied by gridSize. With (2,2,2), El(3,0,1) places an element
            // at (6,0,2).
            gridSize = new Vector3(1, 1, 1);
        }
        protected override void LoadContent()
        {
            base.LoadContent();
        }
        public override void Initialize()
        {
            base.Initialize();
        }
        public override void Update(GameTime gameTime)
        {
            for (int e = 0; e < els; e++)
            {
                el[e].Update();
            }
            base.Update(gameTime);
        }
        protected virtual void Obj(CalnoNorGame game, string modelName)
        {
            // Uses the calnoNor field rather than the game parameter.
            obj[objs++] = new GameObj3D(calnoNor, modelName);
        }
        protected virtual void Obj(CalnoNorGame game, string modelName, int animFrames, int animReps, int animFrameSkip)
        {
            obj[objs++] = new GameObj3D(calnoNor, modelName, animReps, animFrameSkip);
        }
        protected virtual void ParticleEmitterObj(CalnoNorGame game, ParticleEmitter3D particleEmitter)
        {
            obj[objs++] = new GameObj3D(calnoNor, particleEmitter);
        }
        protected virtual void El(float x, float y, float z)
        {
            // Attaches the element to the most recently added object, so Obj must be called before
            // El; with objs at 0, obj[-1] throws.
            el[els++] = new GameElement3D(calnoNor, obj[objs - 1], new Vector3(x, y, z) * gridSize);
        }
        protected virtual void El(float x, float y, float z, System.Random rn)
        {
            // rn is not read; this behaves like the first overload.
            el[els++] = new GameElement3D(calnoNor, obj[objs - 1], new Vector3(x, y, z) * gridSize);
        }
        protected virtual void El(float x, float y, float z, string name, Random rn)
        {
            // If no object has that name, nothing is added and els does not change.
            GameObj3D o = objByName(name);
            if (o != null)
            {
                el[els++] = new GameElement3D(calnoNor, o, new Vector3(x, y, z) * gridSize);
            }
        }
        protected GameObj3D objByName(string name)
        {
            GameObj3D returnValue = null;
            // Scans all 50 slots and skips nulls. When several objects share a name, the last
            // match wins.
            foreach (GameObj3D go in obj)
            {
                if (go != null && name == go.name) { returnValue = go; }
            }

            return returnValue;
        }


        public override void Exit()
        {
            base.Exit();
        }

        public override void Draw(GameTime gameTime)
        {
            for (int e = 0; e < els; e++)
            {
                el[e].Draw(cam);
            }
            base.Draw(gameTime);
        }
    }
}
