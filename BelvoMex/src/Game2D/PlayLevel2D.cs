using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Graphics;
using BelvoMex;
using BelvoMex.Game2D.Particles;

namespace BelvoMex.Game2D {
    /// <summary>
    /// Play level scene. Primarily used for site games, not necessarily as simple as...
    /// (A) loading objects into memory
    /// (B) storing them in an array of objects
    /// (C) placing them in an array of GameElements with an x,y position
    /// (D) drawing them
    /// (maybe with actual PlayLevel if the game is to simple and not meriting a class to add it...)
    /// </summary>
    public class PlayLevel2D : Scene2D {

        /// <summary>
        /// Camera used throughout the game; modified in customCam by developer, modified again by shakeCam for screen-shake effect
        /// </summary>
        public Vector2 cam = Vector2.Zero;

        /// <summary>
        /// Camera modified by developer for all custom... cameraaaworks
        /// </summary>
        public Vector2 customCam = Vector2.Zero;

        /// <summary>
        /// All the game objects in this level.
        /// </summary>
        public GameObj2D[] obj;

        /// <summary>
        /// All the game elements in this level.
        /// </summary>
        public GameElement2D[] el;

        /// <summary>
        /// Total number of GameObjs made.
        /// </summary>
        public int objs;

        /// <summary>
        /// Total number of GameElements made.
        /// </summary>
        public int els;

        public int fxs;

        /// <summary>
        /// Used when GameElements are being initialized; multiplied times passed in x, y coordinates as the game dev sees fit.
        /// </summary>
        public Vector2 gridSize;

        /// <summary>
        /// Controls shake movement on the cam; rn been working on a cheesy hack... will work...
        /// </summary>
        public bool screenIsShaking;

        /// <summary>
        /// Defines how close the current render cam is to the X in direction shakeSteps[shakeCounter] if shakedir = 1... 
        /// Meaning if shakeCounter = 2, shakeDir = 1, shakeSteps[2] >= 2, cam will jump to that shakeCounter step... non-smooth but good enough for now... yo.
        /// </summary>
        public int shakeCounter;

        /// <summary>
        /// -1 for left, 1 for right. Silly name, but it's up there... was the first thing I had typed as a joke that stuck.
        /// *** currently no Y shake implemented... chicken out for now... need to find an elegant way to handle both (2d shake vector?)...
        /// </summary>
        public int shakedir;

        /// <summary>
        /// Steps the cam will move in through the shake... wtf to call this...
        /// </summary>
        public int[] shakeSteps;

        /// <summary>
        /// And here they are
        /// </summary>
        public Vector2 shakerCam;

        public PlayLevel2D(CalnoNorGame game, LoadScreen loadScreen) : base(game, loadScreen) {
            // Fixed capacities of 50 objects and 1000 elements; adding past them throws
            // IndexOutOfRangeException.
            obj = new GameObj2D[50];
            el = new GameElement2D[1000];

            objs = 0;
            els = 0;
            fxs = 0;
            gridSize = new Vector2(1, 1);

            // For cheesy hack temp shake
            shakeSteps = new int[] { 12, -12, 8, -8, 4, -4, 0 };
        }

        protected override void LoadContent() {
            // Do gameobjects in extended classes...

            base.LoadContent();
        }

        public override void Initialize() {
            // Set elements' starting positions in extended function... this is base function... just handle the actual actions, not positions...

            base.Initialize();
        }

        public override void Update(GameTime gameTime) {
            for (int i = 0; i < els; i++) {
                el[i].Update();
            }

            UpdateShaker();

            base.Update(gameTime);
        }


        /// <summary>
        /// Adds a new static GameObj to the GameObj array.
        /// </summary>
        /// <param name="spr_tex"></param>
        protected virtual void Obj(string spr_tex) {
            // Post-increment stores the object at the old count, then objs counts it.
            obj[objs++] = new GameObj2D(calnoNor, spr_tex); // New GameObj (with gameobj constructor)
        }

        /// <summary>
        /// Adds a new animated GameObj to the GameObj array.
        /// </summary>
        /// <param name="spr_tex"></param>
        /// <param name="animFramesX"></param>
        /// <param name="animFramesY"></param>
        /// <param name="animReps"></param>
        protected virtual void Obj(string spr_tex, int animFramesX, int animFramesY, int animReps, int animFrameSkip) {
            obj[objs++] = new GameObj2D(calnoNor, spr_tex, animFramesX, animFramesY, animReps, animFrameSkip);
        }

        protected virtual void LabelObj(SpriteFont labelFont, TextJustify textJustify, string label) {
            obj[objs++] = new GameObj2D(calnoNor, labelFont, textJustify, label);
        }

        /// <summary>
        /// Adds a particle emitter to the GameObj array.
        /// </summary>
        /// <param name="particleEmitter"></param>
        protected virtual void ParticleEmitterObj(ParticleEmitter2D particleEmitter) {
            obj[objs++] = new GameObj2D(calnoNor, particleEmitter);
        }

        /// <summary>
        /// Add a game element to the array of game elements, using the logical grid system of gridSize
        /// Multiplies X and Y positions by gridSize X and Y to get the real position of this object.
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        public virtual void El(GameElement2D pwe, int x, int y) {

            el[els++] = pwe;
            // Grid coordinates scale by gridSize; with gridSize (32,32), (3,2) becomes (96,64).
            el[els - 1].pos = new Vector2(x, y) * gridSize;
            el[els - 1].startpos = el[els - 1].pos;
        }

        public virtual void El(GameElement2D pwe, Vector2 pos) {
            El(pwe, (int)pos.X, (int)pos.Y);
        }

        public virtual void El(GameObj2D gameObj, int x, int y) {
            El(new GameElement2D(calnoNor, gameObj), x, y);
        }

        public virtual void El(int x, int y) {
            // Uses the most recently added object, so at least one Obj call must come first.
            El(new GameElement2D(calnoNor, obj[objs - 1]), x, y);
        }

        public virtual void El(Vector2 pos) {
            El((int)pos.X, (int)pos.Y);
        }

        public virtual void El(GameElement2D pwe, int[] loc) {
            // The array is read as x,y pairs; an odd length throws on the last item.
            for (int i = 0; i < loc.Length; i += 2) {
                // Every pair stores the same element instance, so only its last position remains.
                El(pwe, loc[i], loc[i + 1]);
            }
        }

        public virtual void El(GameObj2D gameObj, int[] loc) {
            for (int i = 0; i < loc.Length; i += 2) {
                El(new GameElement2D(calnoNor, gameObj), loc[i], loc[i + 1]);
            }
        }

        public virtual void El(int[] loc) {
            for (int i = 0; i < loc.Length; i += 2) {
                El(loc[i], loc[i + 1]);
            }
        }

        protected GameObj2D ObjByName(string name) {
            GameObj2D retGameObj = null;
            // Returns the last match, not the first, when names repeat.
            foreach (GameObj2D GameObj in obj) {
                if (GameObj != null && name == GameObj.name) {
                    retGameObj = GameObj;
                }
            }
            return retGameObj;
        }


        public override void Exit() {
            base.Exit();
        }


        
        /// <summary>
        /// Call when you want a temperamental screen shake. Yemmmeeeahh'd.
        /// </summary>
        public void ShakeScreen() {
            screenIsShaking = true;
            shakerCam = Vector2.Zero;
            // Moves 2 pixels per frame; since every step is even, the crossing checks land exactly
            // on the targets.
            shakedir = 2;
            shakeCounter = 0;
        }

        public void UpdateShaker() {
            if (screenIsShaking) {
                shakerCam.X = shakerCam.X + shakedir;
                // Turns around when the offset reaches the current target going its way: for
                // example it goes 0 to 12 in 6 frames, then back to -12.
                if (shakedir > 0 && shakerCam.X >= shakeSteps[shakeCounter] || shakedir < 0 && shakerCam.X <= shakeSteps[shakeCounter]) {
                    shakedir = shakedir * -1;
                    shakeCounter++;
                    if (shakeCounter >= shakeSteps.Length) {
                        screenIsShaking = false;
                        shakerCam = Vector2.Zero;
                    }
                }
            }
        }


        public override void Draw(GameTime gameTime) {
            for (int i = 0; i < els; i++) {
                // The base draw uses cam alone; custom and shake offsets are added only in the
                // platformer.
                el[i].Draw(cam);
            }

            base.Draw(gameTime);
        }

        
    }
}
