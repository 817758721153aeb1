using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace BelvoMex.Game2D.Platformer {
    /// <summary>
    /// Its el and els hide the base fields, so base Update and Draw loop over the base array, which
    /// stays empty when the level adds elements through PlatEl only.
    /// </summary>
    public class PlatformerLevel2D : PlayLevel2D {
        public bool paused;

        /// <summary>
        /// Grid-indexed array of all game elements, to be looped through and drawn/updated in scene.
        /// </summary>
        public PlatformerWorldElement[] el;

        /// <summary>
        /// Order from when a PlatEl was added. els++ for each added PlatEl
        /// </summary>
        public int els;

        /// <summary>
        /// PlatformerPlayer for this scene.
        /// </summary>
        public PlatformerPlayer player_el;

        /// <summary>
        /// Initialized in constructor. Internal value for all Hit_ functions.
        /// </summary>
        protected GpadState gps;

        /// <summary>
        /// Keeps track of PlatformerPlayer collisions.
        /// </summary>
        public int playerColResult;

        /// <summary>
        /// Used for silly checks within player col function. For debugging now-going PlatformerPlayer RocktheGravity().
        /// </summary>
        protected int elnum;

        /// <summary>
        /// Constructor.
        /// </summary>
        public PlatformerLevel2D(CalnoNorGame game, LoadScreen loadScreen) : base(game, loadScreen) {
            el = new PlatformerWorldElement[1000];
            els = 0;
        }

        /// <summary>
        /// Hits all Play-Level-specific interactions.
        /// </summary>
        public override void Update(GameTime gameTime) {

            // Gameplay is skipped while the scene is still catching up or exiting; base.Update
            // still runs.
            if (!stillCatchingUp && !Exiting && !Exited) {

                // Gets a copy of this frame's gpad state for this level's player (done per-frame, not per-update)
                gps = calnoNor.player[0].gpad.GetState();

                if (paused) { // Updating for pause (i.e. pause toggling input)
                    HandlePause(gameTime);
                }

                else { // Updating for game-play (i.e. pause toggling input and normal game updates)

                    // Check for isPausedState before anything
                    CheckForPause();

                    // Go over all collision functions and do them accordingly (subclasses should override all these things if they aren't hooking to super's)
                    HandleGodModeHacks();
                    // The order matters: landed is cleared and collisions are resolved before the
                    // player reads input and moves.
                    HandlePlayerCollisions();
                    HandleElementCollisions();
                    UpdatePlayer();
                    UpdatePlatformerElements();
                    HandleCam();

                    // Handle game specific stuffz... and include this one...
                    GameSpecificUpdate(gameTime);
                }
            }

            // Updates all other stuffz
            base.Update(gameTime);
        }

        /// <summary>
        /// Handing pausing for this level.
        /// </summary>
        protected virtual void HandlePause(GameTime gameTime) {

        }


        /// <summary>
        /// Checks whether the player is pausing the game.
        /// </summary>
        protected virtual void CheckForPause() {
        }

        protected virtual void HandleGodModeHacks() {

        }

        /// <summary>
        /// Examines all potential PlatformerMovingElements in level for Collisions with platformerworldElements with bl_stopper property.
        /// If the element collides with a bl_Stopper, velocity is reset (and negated if stationary) and it's enabled property is set to false.
        /// </summary>
        protected virtual void HandleElementCollisions() {
            for (int i = 0; i < els; i++) {
                if (el[i] is PlatformerMovingElement) {
                    int elnum;
                    // The colliding element's index is thrown away here.
                    el[i].RockTheGravity(el, els, out elnum);
                }
            }
        }


        /// <summary>
        /// Resets PlatformerPlayer landed to false, and calls the big collision function for the PlatformerPlayer.
        /// </summary>
        protected virtual void HandlePlayerCollisions() {
            // Cleared every frame, so landed is true only if this frame's collision pass sets it.
            player_el.landed = false;
            elnum = 0;
            playerColResult = player_el.RockTheGravity(el, els, out elnum);

        }

        /// <summary>
        /// Updates player element (not used extensively).
        /// </summary>
        protected virtual void UpdatePlayer() {
            player_el.Update(gps);
        }

        /// <summary>
        /// Loops through all objects in platformer scene and updates them.
        /// </summary>
        protected virtual void UpdatePlatformerElements() {
            for (int i = 0; i < els; i++) {
                UpdateElement(i);
            }
        }

        /// <summary>
        /// Updates a platformer element in the current platformer scene. Saved into function to make hacks to base class in non-traditional object instances more straightforward.
        /// </summary>
        /// <param name="i">Platformer element to update in array el[]</param>
        protected virtual void UpdateElement(int i) {
            el[i].Update();
        }

        protected virtual void HandleCam() {

        }

        /// <summary>
        /// This method hides the base GameSpecificUpdate instead of overriding it.
        /// </summary>
        protected virtual void GameSpecificUpdate(GameTime gameTime) {

        }

        /// <summary>
        /// Add a platform element to the array of platformer elements, using the logical grid system of gridSize and placing it into array el[]
        /// Multiplies X and Y positions by gridSize X and Y.
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        public virtual void PlatEl(PlatformerWorldElement pwe, int x, int y) {
            el[els++] = pwe;
            el[els - 1].pos = new Vector2(x, y) * gridSize;
            el[els - 1].startpos = el[els - 1].pos;
        }

        public virtual void PlatEl(GameObj2D gameObj, int x, int y) {
            PlatEl(new PlatformerWorldElement(calnoNor, gameObj), x, y);
        }

        /// <summary>
        /// Wraps the most recently added object, so Obj must be called first.
        /// </summary>
        public virtual void PlatEl(int x, int y) {
            PlatEl(new PlatformerWorldElement(calnoNor, obj[objs - 1]), x, y);
        }

        /// <summary>
        /// pwe takes the first location; each further one gets a new element of pwe's object.
        /// </summary>
        public virtual void PlatEl(PlatformerWorldElement pwe, int[] loc) {
            for (int i = 0; i < loc.Length; i += 2) {
                PlatEl(i == 0 ? pwe : new PlatformerWorldElement(calnoNor, pwe.gameObj2D), loc[i], loc[i + 1]);
            }
        }

        public virtual void PlatEl(GameObj2D gameObj, int[] loc) {
            for (int i = 0; i < loc.Length; i += 2) {
                PlatEl(new PlatformerWorldElement(calnoNor, gameObj), loc[i], loc[i + 1]);
            }
        }

        public virtual void PlatEl(params int[] loc) {
            for (int i = 0; i < loc.Length; i += 2) {
                PlatEl(loc[i], loc[i + 1]);
            }
        }


        public override void Draw(GameTime gameTime) {
            // Combines the three camera parts used for both elements and the player; player_el
            // must be set before Draw.
            Vector2 renderCam = cam + customCam + shakerCam;

            for (int i = 0; i < els; i++) {
                el[i].Draw(renderCam);
            }

            player_el.Draw(renderCam);

            base.Draw(gameTime);
        }
    }
}
