/*
 * Runs one platformer level with a shooter layered on top: the player climbs platforms while
 * firing upward at enemy armadas that appear as the camera rises. The constructor builds the
 * player, drones, shield, the weapon ring, particle effects, difficulty-scaled damage and sound
 * handles. The class then overrides per-frame hooks of PlatformerLevel2D; collision results arrive
 * as numeric codes that are mapped here to diamonds, exits, safety nets, enemies, paralyzers and
 * power-ups. Shared fields such as hitSafety, scoreMult, currentVis, weaponType and the weapon
 * ring link the update, collision and draw paths. Draw also spends laser ammo and fades hitSafety,
 * so those two counters advance once per drawn frame.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using BelvoMex;
using BelvoMex.Game2D;
using BelvoMex.Game2D.Particles;
using BelvoMex.Game2D.Platformer;
using DalneLor.Visualizations;

namespace DalneLor
{
    /// <summary>
    /// Some rules depend on the concrete subclass, found with is-checks: Level_1 limits quitting,
    /// Level_6 unlocks a gem accomplishment, and Level_Boss unlocks the boss accomplishments.
    /// </summary>
    public class PlatformerLevel_IAIS : PlatformerLevel2D
    {
        #region --- VARIABLES ---

        /// <summary>
        /// The same game object as the constructor argument, cast to IAISGame, so the level can
        /// save player settings and read the visualizationsDisabled setting.
        /// </summary>
        protected IAISGame IxDrake;
        /// <summary>
        /// Written just before most of the Exit() calls in this class, recording whether the level
        /// ended by portal, restart, save-and-exit or end of game.
        /// </summary>
        public LevelExitType levelExitType;
        /// <summary>
        /// Health snapshot taken at the end of the constructor; clearing the last wave with health
        /// equal to it unlocks accomplishment 8.
        /// </summary>
        private float healthAtStart;
        /// <summary>
        /// gotDiamonds rises by one per diamond picked up; reaching totalDiamonds unlocks
        /// accomplishment 1, and both values feed the HUD.
        /// </summary>
        protected int totalDiamonds, gotDiamonds;
        /// <summary>
        /// Set when a collision code between -23 and -27 is seen; HandlePlayerCollisions returns at
        /// once in that case.
        /// </summary>
        protected bool saveslotselected;
        /// <summary>
        /// Height-based score multiplier, recomputed in UpdatePlayer and copied into each weapon
        /// when it is fired.
        /// </summary>
        public float scoreMult;
        /// <summary>
        /// Set by UpdateElement when a trigger element appears, and consumed and cleared by the
        /// next UpdatePlatformerElements call.
        /// </summary>
        private bool new_plat_loaded;
        /// <summary>
        /// Switches UpdateElement to the boss-slam rules and limits how fast the camera may climb
        /// in HandleCam.
        /// </summary>
        protected bool bosslevel;
        /// <summary>
        /// Only ever set to true here, by newAccomplishment, when an accomplishment unlocks for the
        /// first time.
        /// </summary>
        public bool accomplishmentMade;
        protected Vector2 shipGridSize;
        /// <summary>
        /// scoringMarker is drawn at each multiplier step; hitSafetyTex is the full-screen overlay
        /// shown while hitSafety is above zero.
        /// </summary>
        private Texture2D scoringMarker,
            hitSafetyTex;
        /// <summary>
        /// Rebuilt on every pause press, so its save and quit options always reflect the current
        /// state.
        /// </summary>
        private PauseMenu pauseMenu;
        private OptionsMenu optionsMenu;
        /// <summary>
        /// True while the options menu is open; HandlePause and Draw test it before the other
        /// menus.
        /// </summary>
        private bool optionsMenuUp;
        /// <summary>
        /// A non-null value means the accomplishments screen is open; HandlePause and Draw check it
        /// after optionsMenuUp.
        /// </summary>
        public AccomplishmentMenu accomplishmentsMenu;
        /// <summary>
        /// netDropSpeed and netDropCounter track motion through a safety net. hitSafety is the
        /// timer for invulnerability after a hit: set to 0.5, and a value of 0 means hits land.
        /// </summary>
        private float netDropSpeed,
            netDropCounter,
            hitSafety;
        /// <summary>
        /// Cleared at the start of every player collision pass and set again while contact code
        /// -777 repeats, so paralysis ends once contact ends.
        /// </summary>
        private bool paralyzed;

        public ScoreDisplay scoreDisplay;
        public LevelDisplay levelDisplay;
        public WeaponAndHealthDisplay weaponAndHealthDisplay;
        /// <summary>
        /// Shown ahead of the wave counter in the message posted when an armada spawns.
        /// </summary>
        public string levelNameString;

        /// <summary>
        /// Per-wave counters, reset when each armada spawns; they are floats so the efficiency
        /// ratio in UpdateEnemyArmada is a floating-point division.
        /// </summary>
        private float shotsFired,
            totalShips;
        /// <summary>
        /// Sticky flags for the whole level: missedSomeGems blocks accomplishment 2, and hitByBomb
        /// blocks accomplishment 9 on the boss level.
        /// </summary>
        public bool missedSomeGems,
            hitByBomb;

        // ---

        #region Power-ups

        public GameElement2D DroneLeft,
            DroneRight,
            Shield;
        /// <summary>
        /// Shockwave sprite launched by an armada push; UpdateWeapons animates it and Draw centres
        /// it on shockwavePos.
        /// </summary>
        private Texture2D shockwaveTex;
        /// <summary>
        /// Cleared once shockwaveScale passes 16 in UpdateWeapons.
        /// </summary>
        private bool shockwaveVisible;
        private float shockwaveScale;
        private Vector2 shockwavePos;
        /// <summary>
        /// Set on every weapon change and cleared only while the left trigger is at or below 0.5,
        /// so a held trigger does not fire a newly selected weapon.
        /// </summary>
        private bool waitForTriggerRelease;

        #endregion

        // ---

        public int gameSlotNum;
        /// <summary>
        /// List order is wave order: waves spawn as the camera passes each spawnHeight, and the
        /// wave number in the message is the index plus one.
        /// </summary>
        public List<EnemyArmada> enemyArmada;
        public List<Vis> vis;
        /// <summary>
        /// currentVis is the single on-screen message; once it holds a Vis_Skull, setCurrentVis
        /// will not replace it. permanentVis, when set, is drawn every frame behind the world.
        /// </summary>
        public Vis currentVis,
            permanentVis;

        /// <summary>
        /// Shared template objects that every weapon, drone and shield instance of each kind is
        /// built from.
        /// </summary>
        public GameObj2D missileObj,
            multiShotObj,
            laserObj,
            bigBoomerObj,
            shieldObj,
            droneObj;

        /// <summary>
        /// maxMissiles is the size of the weapon ring and nextMissile is the slot the next shot
        /// takes. missileDelay is the cooldown in updates, counted down by missileDelayCounter, and
        /// both triggers share it.
        /// </summary>
        public int maxMissiles,
            nextMissile,
            missileDelayCounter,
            missileDelay;
        /// <summary>
        /// Ring of live projectiles. Each shot overwrites the slot at nextMissile, so with 5 slots
        /// the sixth shot replaces whatever the first one became.
        /// </summary>
        public Weapon[] weapon;
        public WeaponType weaponType;

        /// <summary>
        /// Ammo for special weapons. Multi-shot and big boomer ammo is spent per shot; laser ammo
        /// is spent in Draw once per frame for each visible laser.
        /// </summary>
        public int laserCount,
            multiShotCount,
            bigBoomerCount;

        /// <summary>
        /// Becomes true when a multi-shot pickup arrives while multi-shot ammo remains, which
        /// upgrades shots to also set copyVisible slots 2 and 3.
        /// </summary>
        public bool multi5shot;

        /// <summary>
        /// Filled from difficulty in the constructor; a difficulty outside 0 to 5 leaves all four
        /// at the int default of 0.
        /// </summary>
        private int shipHitDamage,
            bombHitDamage,
            platformerEnemyHitDamage,
            precisionDamageToShip;

        /// <summary>
        /// Per-level switches that hide HUD parts or block the pause button.
        /// </summary>
        public bool hidescore,
            hidehealth,
            hidemarkers,
            disablepause;

        /// <summary>
        /// highestPlatformElement bounds the scoring-marker loop in Draw and is negative going
        /// upward; scoreMultInterval is the climb, in pixels, per half-step of the multiplier.
        /// </summary>
        public float highestPlatformElement,
            scoreMultInterval;

        #region Sounds

        /// <summary>
        /// Sound handles returned by SetGameSound in the constructor and passed back to
        /// PlayGameSound.
        /// </summary>
        private int snd_missile,
            snd_powerup,
            snd_new_armada,
            snd_hit,
            snd_diamond,
            snd_playerHit,
            snd_playerDead,
            snd_shieldHit,
            snd_shatter,
            snd_laser,
            snd_bigboomerlaunch,
            snd_dronescream;
        /// <summary>
        /// Public handles, so code holding the level can play these too; snd_explosion is also
        /// passed into each BigBoomer.
        /// </summary>
        public int snd_explosion,
            snd_new_platform,
            snd_shockwave,
            snd_portal;

        #endregion

        #endregion

        // ---

        #region CONSTRUCTOR

        public PlatformerLevel_IAIS(CalnoNorGame game, int gameSlotNum, LoadScreen loadScreen)
            : base(game, loadScreen)
        {
            #region Set-Up

            // Kept as a typed reference to the same game object, used later to save settings and
            // read visualization preferences.
            IxDrake = (IAISGame)game;
            this.gameSlotNum = gameSlotNum;
            // Builds one instance of each visualization type during level construction; later each
            // setCurrentVis call creates a fresh instance.
            new Vis_armada_destroyed(game);
            new Vis_new_armada(game);
            new Vis_new_platform(game);
            new Vis_bigboomer(game);
            new Vis_drone(game);
            new Vis_laser(game);
            new Vis_multishot(game);
            new Vis_multishot5(game);
            new Vis_shield(game);
            // The starting pause menu enables all four of its options; CheckForPause builds a new
            // one on each press.
            pauseMenu = new PauseMenu(game, true, true, true, true);
            optionsMenu = new OptionsMenu(game, calnoNor.player[0]);
            accomplishmentsMenu = new AccomplishmentMenu(game, calnoNor.player[0].accomplishments);
            // Both menus are cleared after construction. HandlePause treats a non-null
            // accomplishmentsMenu as "accomplishments screen open", so leaving it set would send
            // the first pause straight to that screen.
            optionsMenu = null;
            accomplishmentsMenu = null;
            shockwaveTex = base.Game.Content.Load<Texture2D>(@"WorldElements\spr_shockwave");
            scoringMarker = base.Game.Content.Load<Texture2D>(@"WorldElements\spr_scoringMarker");
            hitSafetyTex = base.Game.Content.Load<Texture2D>("spr_hitSafety");
            // 0 means no invulnerability is active, so the player can be hit from the first frame.
            hitSafety = 0f;
            paralyzed = false;

            #endregion

            scoreDisplay = new ScoreDisplay(game);
            // 320 px of climb per half-step of multiplier. The player's bottom edge at y = -700
            // gives 700 / 320 = 2.18, truncated to 2, for a multiplier of 2.0.
            scoreMultInterval = 320f;
            levelDisplay = new LevelDisplay(game);
            // Must exist before updateWeaponType is called at the end of the constructor, because
            // that method resets this display.
            weaponAndHealthDisplay = new WeaponAndHealthDisplay(game);

            #region Player

            // World elements use a 32 x 32 grid; safety nets appear once the player is 10 cells,
            // 320 px, above them.
            gridSize = new Vector2(32f, 32f);
            shipGridSize = new Vector2(48f, 48f);
            // Animation sheet of 8 by 4 frames; the second texture is the paralyzed look, selected
            // with texNum = 1 in UpdatePlayer.
            GameObj2D playerObj = new GameObj2D(calnoNor, @"WorldElements\ani_player", 8, 4, 0, 1);
            playerObj.addTexture(calnoNor, @"WorldElements\ani_player_paralyzed");
            player_el = new PlatformerPlayer(calnoNor, playerObj, Vector2.Zero, 4);
            // Four frame sets: full rows 0 and 1, then the left and right halves of row 2; set 3
            // is active at the start.
            player_el.addAnimationFrameSet(new Vector2(0f, 0f), new Vector2(7f, 0f), 0, 1);
            player_el.addAnimationFrameSet(new Vector2(0f, 1f), new Vector2(7f, 1f), 0, 1);
            player_el.addAnimationFrameSet(new Vector2(0f, 2f), new Vector2(3f, 2f), 0, 10);
            player_el.addAnimationFrameSet(new Vector2(4f, 2f), new Vector2(7f, 2f), 0, 10);
            player_el.setAnimationFrameSet(3);
            // Starts at x = 624 with y equal to minus the sprite height, so the bottom edge sits
            // on y = 0, the base of the multiplier scale. oldpos is copied so the first frame has
            // no movement delta.
            player_el.pos.X = 624f;
            player_el.pos.Y = -player_el.gameObj2D.tex[0].Height;
            player_el.oldpos = player_el.pos;

            // PARTICLES
            ParticleEmitter2D deathBlood = new ParticleEmitter2D(calnoNor, @"Particles\spr_explosion_blood", 20, 400, 400, calnoNor.rn);
            deathBlood.setClusterSize(40, 60);
            deathBlood.setSpeed(4f, 12f);
            deathBlood.setScale(0.5f, 2f);
            deathBlood.setFade(0.05f, 0.05f, 0.005f, 0.005f, true);
            deathBlood.setEmitterSize(16, 50);
            deathBlood.setGravity(20f, 0.05f);
            deathBlood.Update(Vector2.Zero);
            playerObj.objOnDestroy = new GameObj2D(calnoNor, deathBlood);
            // Spark burst used as the drone's destroy object; it plays when a ship or bomb
            // destroys a drone.
            ParticleEmitter2D deathSpark = new ParticleEmitter2D(calnoNor, @"Particles\spr_explosion_orange", 5, 5, 5, calnoNor.rn);
            deathSpark.additive = true;
            deathSpark.setScale(0.5f, 0.5f);
            deathSpark.setClusterSize(2, 2);
            deathSpark.setSpeed(4f, 6f);
            deathSpark.setFade(0.05f, 0.05f, 0.01f, 0.01f, true);
            deathSpark.setLife(80, 80);
            deathSpark.setEmitterSize(12, 12);
            deathSpark.setGravity(20f, 0.3f);
            deathSpark.setDirection(-70f, 70f);
            deathSpark.SetRotation(-20f, 20f);
            deathSpark.Update(Vector2.Zero);
            // 13-frame drone animation; both drone slots share this template, and randomstartframe
            // lets the two drones start on different frames.
            droneObj = new GameObj2D(calnoNor, @"PowerUps\ani_drone", 13, 1, 0, 10);
            droneObj.randomstartframe = true;
            droneObj.objOnDestroy = new GameObj2D(calnoNor, deathSpark);

            // POWER-UPS
            ParticleEmitter2D shieldex = new ParticleEmitter2D(calnoNor, @"Particles\spr_shieldfragment", 5, 5, 5, calnoNor.rn);
            shieldex.additive = true;
            shieldex.setClusterSize(2, 2);
            shieldex.setSpeed(2f, 4f);
            shieldex.setFade(0.05f, 0.05f, 0.01f, 0.01f, true);
            shieldex.setLife(80, 80);
            shieldex.setEmitterSize(16, 116);
            shieldex.setGravity(20f, 0.5f);
            shieldex.setDirection(-70f, 70f);
            shieldex.SetRotation(-20f, 20f);
            shieldex.Update(Vector2.Zero);
            // Four textures for 100, 75, 50 and 25 percent shield; each absorbed hit in hitPlayer
            // increments texNum to step through them.
            shieldObj = new GameObj2D(calnoNor, @"PowerUps\spr_shield100");
            shieldObj.addTexture(calnoNor, @"PowerUps\spr_shield75");
            shieldObj.addTexture(calnoNor, @"PowerUps\spr_shield50");
            shieldObj.addTexture(calnoNor, @"PowerUps\spr_shield25");
            shieldObj.additive = true;
            shieldObj.objOnDestroy = new GameObj2D(calnoNor, shieldex);
            shieldObj.objOnDestroy.additive = true;
            // Drones and shield are slaved to the player at fixed offsets (-38, 0), (63, 0) and
            // (-4, -3). The same offsets are reused when pickups recreate them, so they follow the
            // player.
            DroneLeft = new GameElement2D(calnoNor, droneObj, Vector2.Zero, calnoNor.rn);
            DroneLeft.setMasterTo(player_el, new Vector2(-38f, 0f));
            DroneRight = new GameElement2D(calnoNor, droneObj, Vector2.Zero, calnoNor.rn);
            DroneRight.setMasterTo(player_el, new Vector2(63f, 0f));
            Shield = new GameElement2D(calnoNor, shieldObj, Vector2.Zero, calnoNor.rn);
            Shield.setMasterTo(player_el, new Vector2(-4f, -3f));
            // The shield starts hidden; only the -104 pickup shows it.
            Shield.Hide();
            // Set to false so drones and shield keep the visibility given by their own Show and
            // Hide calls in this class.
            player_el.updateSlaveVisibility = false;

            #endregion

            #region Objs

            // Smoke trail attached to every missile built from missileObj.
            ParticleEmitter2D smokeParticle = new ParticleEmitter2D(calnoNor, @"Particles\spr_smokeParticle", 0, 0, 10, calnoNor.rn);
            smokeParticle.setSpeed(0f, 0f);
            smokeParticle.setScale(0.25f, 0.5f);
            smokeParticle.setClusterSize(2, 3);
            smokeParticle.setEmitterOffset(7, 13);
            smokeParticle.setEmitterSize(5, 6);
            smokeParticle.setFade(0f, 0f, 0.06f, 0.06f, true);
            smokeParticle.Update(Vector2.Zero);
            // Template for the basic missile fired with the right trigger.
            missileObj = new GameObj2D(calnoNor, @"WorldElements\spr_missile");
            missileObj.addParticleEmitter(smokeParticle);
            multiShotObj = new GameObj2D(calnoNor, @"WorldElements\spr_multishot");
            laserObj = new GameObj2D(calnoNor, @"spr_laser");
            laserObj.additive = true;
            // Fire and smoke both go on the big boomer's destroy object, so its explosion plays
            // the two emitters together.
            ParticleEmitter2D fireBlub = new ParticleEmitter2D(calnoNor, @"Particles\spr_fireballParticle", 8, 8, 8, calnoNor.rn);
            fireBlub.setScale(15f, 25f);
            fireBlub.setClusterSize(8, 8);
            fireBlub.setSpeed(0.5f, 3f);
            fireBlub.setFade(0.03f, 0.03f, 0.02f, 0.02f, true);
            fireBlub.setLife(160, 160);
            fireBlub.additive = true;
            fireBlub.setEmitterSize(40, 40);
            fireBlub.setEmitterOffset(16, 16);
            fireBlub.additive = true;
            fireBlub.Update(Vector2.Zero);
            ParticleEmitter2D oldSmoke = new ParticleEmitter2D(calnoNor, @"Particles\spr_smokeParticle", 0, 6, 6, calnoNor.rn);
            oldSmoke.setScale(15f, 25f);
            oldSmoke.setEmitterSize(40, 40);
            oldSmoke.setSpeed(2.5f, 15f);
            oldSmoke.setFade(0.5f, 0.5f, 0.005f, 0.01f, true);
            oldSmoke.setLife(160, 160);
            oldSmoke.setEmitterOffset(16, 16);
            oldSmoke.setDirection(-100f, 100f);
            oldSmoke.Update(Vector2.Zero);
            bigBoomerObj = new GameObj2D(calnoNor, @"ani_bigboomer", 1, 12, 0, 1);
            bigBoomerObj.objOnDestroy = new GameObj2D(calnoNor, oldSmoke);
            bigBoomerObj.objOnDestroy.addParticleEmitter(fireBlub);

            #endregion

            #region Misc

            // Difficulty below 3 gives 20 slots and a 5-update cooldown; difficulty 3 and up gives
            // 5 slots and a 20-update cooldown. Under continuous fire a slot is therefore reused
            // after 100 updates in either case.
            maxMissiles = calnoNor.player[0].diff < 3 ? 20 : 5;
            missileDelay = calnoNor.player[0].diff < 3 ? 5 : 20;
            weapon = new Weapon[maxMissiles];
            // Every slot is filled with a hidden missile, so the loops in UpdateWeapons,
            // collisions and Draw can index all maxMissiles entries without null checks.
            for (int i = 0; i < maxMissiles; i++)
            {
                weapon[i] = new Missile(calnoNor, missileObj, Vector2.Zero);
                weapon[i].Hide();
            }
            enemyArmada = new List<EnemyArmada>();
            vis = new List<Vis>();
            highestPlatformElement = 0f;

            #endregion

            #region Hit Damage

            // Difficulties 3 to 5 repeat the hit damage of 0 to 2 but set precisionDamageToShip to
            // 4, which multiplies the score of each missile hit.
            switch (calnoNor.player[0].diff)
            {
                    // 100%
                case 0:
                    shipHitDamage = 10;
                    bombHitDamage = 5;
                    platformerEnemyHitDamage = 3;
                    precisionDamageToShip = 1;
                    break;
                case 1:
                    shipHitDamage = 15;
                    bombHitDamage = 10;
                    platformerEnemyHitDamage = 5;
                    precisionDamageToShip = 1;
                    break;
                case 2:
                    shipHitDamage = 30;
                    bombHitDamage = 20;
                    platformerEnemyHitDamage = 10;
                    precisionDamageToShip = 1;
                    break;
                    // 400%
                case 3:
                    shipHitDamage = 10;
                    bombHitDamage = 5;
                    platformerEnemyHitDamage = 3;
                    precisionDamageToShip = 4;
                    break;
                case 4:
                    shipHitDamage = 15;
                    bombHitDamage = 10;
                    platformerEnemyHitDamage = 5;
                    precisionDamageToShip = 4;
                    break;
                case 5:
                    shipHitDamage = 30;
                    bombHitDamage = 20;
                    precisionDamageToShip = 4;
                    platformerEnemyHitDamage = 10;
                    break;
            }

            #endregion

            #region Sounds

            // Each name is registered once and the returned int is stored for later PlayGameSound
            // calls.
            snd_new_platform = calnoNor.audioHandler.SetGameSound("new_platform");
            snd_powerup = calnoNor.audioHandler.SetGameSound("powerup");
            snd_new_armada = calnoNor.audioHandler.SetGameSound("new_armada");
            snd_hit = calnoNor.audioHandler.SetGameSound("hit");
            snd_diamond = calnoNor.audioHandler.SetGameSound("Diamond");
            snd_playerHit =
                calnoNor.audioHandler.SetGameSound("PlayerHit");
            snd_playerDead =
                calnoNor.audioHandler.SetGameSound("PlayerDead");
            snd_explosion =
                calnoNor.audioHandler.SetGameSound("Explosion");
            snd_shieldHit = calnoNor.audioHandler.SetGameSound("clang");
            snd_shatter = calnoNor.audioHandler.SetGameSound("shatter");
            snd_laser = calnoNor.audioHandler.SetGameSound("laser");
            snd_missile = calnoNor.audioHandler.SetGameSound("missile");
            snd_bigboomerlaunch =
                calnoNor.audioHandler.SetGameSound("bigboomerlaunch");
            snd_dronescream =
                calnoNor.audioHandler.SetGameSound("dronescream");
            snd_shockwave =
                calnoNor.audioHandler.SetGameSound("shockwave");
            snd_portal =
                calnoNor.audioHandler.SetGameSound("portal");

            #endregion

            // No manual camera offset at the start; HandleCam moves it from the right stick.
            customCam = Vector2.Zero;
            // Selects the plain missile and arms waitForTriggerRelease, so the HUD shows the
            // default weapon from the first frame.
            updateWeaponType(WeaponType.Missile);
            // Drones exist from the start but stay hidden until drone pickups recreate and show
            // them.
            DroneRight.Hide();
            DroneLeft.Hide();
            // Taken last, after any health changes the constructor could make, to serve as the
            // baseline for accomplishment 8.
            healthAtStart = calnoNor.player[0].health;
        }

        #endregion

        // ---

        protected sealed override void CheckForPause()
        {
            #region --- PAUSE ---

            // Either Pause or Cancel opens the menu unless the level turns pausing off.
            if (!disablepause)
            {
                if (gps.Pause == ButtonState.Pressed || gps.Cancel == ButtonState.Pressed)
                {
                    paused = true;
                    // Saving needs a real slot (gameSlotNum of 0 or more) and saving still
                    // allowed. Quitting needs the same and that the level is not a Level_1.
                    bool SaveGameAllowed = gameSlotNum >= 0 && !calnoNor.player[0].saveGameDisabled;
                    bool QuitAllowed = SaveGameAllowed && !(this is Level_1);
                    pauseMenu = new PauseMenu(calnoNor, true, SaveGameAllowed, true, QuitAllowed);
                }
            }

            #endregion

            // The base pause handling runs after this level decides whether to pause.
            base.CheckForPause();
        }

        // ---

        protected sealed override void HandleGodModeHacks()
        {
            #region --- GOD MODE HACKS ---

            // Debug helpers for godmode players only: the left shoulder refills health to 100.
            if (gps.LeftShoulder == ButtonState.Pressed && calnoNor.player[0].godmode)
            {
                calnoNor.player[0].health = 100f;
            }
            if (gps.RightShoulder == ButtonState.Pressed && calnoNor.player[0].godmode)
            {
                // The right shoulder places an element built from the last object template at the
                // player's position and increases els.
                el[els++] =
                    new PlatformerWorldElement(calnoNor, obj[objs - 1], player_el.pos);
            }

            #endregion

            base.HandleGodModeHacks();
        }

        // ---

        protected override void HandlePlayerCollisions()
        {
            // The base pass runs first; playerColResult and elnum are read after it and describe
            // what the player touched.
            base.HandlePlayerCollisions();
            // Reset every frame, so paralysis only lasts while code -777 keeps appearing.
            paralyzed = false;

            #region --- HANDLE COLLISIONS ---

            #region DIAMOND

            // A positive code is a diamond: 10 points, a sound, and the element destroyed so it is
            // collected once.
            if (playerColResult > 0)
            {
                scoreDisplay.addScore(10);
                calnoNor.audioHandler.PlayGameSound(snd_diamond);
                el[elnum].destroy();
                gotDiamonds++;
                // Collecting every diamond unlocks 1. On Level_6 it also unlocks 2 if no earlier
                // exit left gems behind.
                if (totalDiamonds == gotDiamonds)
                {
                    newAccomplishment(1);
                    if (this is Level_6 && !missedSomeGems)
                    {
                        newAccomplishment(2);
                    }
                }
            }

            #endregion

            #region NEGATIVES

            else
                if (playerColResult < 0)
                {
                    #region SAFETY NET

                    // Code -5 is a safety net. The player counts as landed while inside it, and
                    // the net position plus netDropCounter places the player.
                    if (playerColResult == -5)
                    {
                        player_el.landed = true;
                        // Holding the stick down past -0.8, or already sinking, adds gravity to
                        // the speed each frame up to terminalDropSpeed. With gravity g the counter
                        // grows g, 3g, 6g over three frames, so the player sinks deeper below the
                        // net's top.
                        if (gps.ThumbStickLeft.Y < -0.8f || netDropSpeed > 0f)
                        {
                            netDropSpeed += player_el.gravity;
                            netDropCounter += netDropSpeed;
                            if (netDropSpeed > player_el.terminalDropSpeed)
                            {
                                netDropSpeed = player_el.terminalDropSpeed;
                            }
                            player_el.pos.Y = el[elnum].pos.Y - player_el.gameObj2D.size.Y + netDropCounter;
                        }
                        else
                            if (player_el.hitCeiling || netDropSpeed < 0f)
                            {
                                netDropSpeed -= player_el.gravity;
                                netDropCounter -= netDropSpeed;
                                player_el.pos.Y = el[elnum].pos.Y + el[elnum].gameObj2D.size.Y - player_el.gameObj2D.size.Y - netDropCounter;
                            }
                            else
                            {
                                // Resting in the net: both counters return to zero so the next
                                // push starts fresh.
                                netDropCounter = 0f;
                                netDropSpeed = 0f;
                            }
                    }

                    #endregion

                    #region NEXT LEVEL

                    // Code -2 is the next-level portal. Health is restored by difficulty before
                    // exiting: in full on 0 and 3, two thirds of the gap on 1 and 4, and one third
                    // on 2 and 5.
                    if (playerColResult == -2)
                    {
                        if (calnoNor.player[0].diff == 0 || calnoNor.player[0].diff == 3)
                        {
                            calnoNor.player[0].health = 100f;
                        }
                        if (calnoNor.player[0].diff == 1 || calnoNor.player[0].diff == 4)
                        {
                            if (calnoNor.player[0].health < 100f)
                            {
                                // Example: health 40 gives a gap of 60, times 0.66 = 39.6, so
                                // health becomes 79.6. On difficulty 2 or 5 the same gap adds 19.8
                                // instead.
                                float diff = (100f - calnoNor.player[0].health) * 0.66f;
                                calnoNor.player[0].health += diff;
                            }
                        }
                        if (calnoNor.player[0].diff == 2 || calnoNor.player[0].diff == 5)
                        {
                            if (calnoNor.player[0].health < 100f)
                            {
                                float diff = (100f - calnoNor.player[0].health) * 0.33f;
                                calnoNor.player[0].health += diff;
                            }
                        }
                        // Leaving with diamonds uncollected marks the run, which blocks
                        // accomplishment 2 on later levels.
                        if (gotDiamonds < totalDiamonds)
                        {
                            missedSomeGems = true;
                        }
                        levelExitType = LevelExitType.NextLevel;
                        calnoNor.audioHandler.PlayGameSound(snd_portal);
                        Exit();
                    }

                    #endregion

                    #region EXIT

                    // Codes -8 to -45 are exit points that leave through Exit() without setting
                    // levelExitType. Codes -23 to -27 instead mark a save slot as chosen and
                    // return at once, which skips the enemy, paralyzer and power-up checks this
                    // frame.
                    if (playerColResult < -7 && playerColResult > -46)
                    {
                        if (playerColResult < -22 && playerColResult > -28)
                        {
                            saveslotselected = true;
                            return;
                        }
                        calnoNor.audioHandler.PlayGameSound(snd_portal);
                        Exit();
                    }

                    #endregion

                    #region ENEMY

                    // Code -1 is a platform enemy; it only hurts while no hit invulnerability is
                    // active.
                    if (hitSafety == 0f && playerColResult == -1)
                    {
                        hitPlayer(platformerEnemyHitDamage);
                    }

                    #endregion

                    #region PARALYZER

                    // The paralyzer and power-up checks form one if / else-if chain, so a -777
                    // frame skips the power-up check.
                    if (playerColResult == -777)
                    {
                        paralyzed = true;
                    }

                    #endregion

                    #region PowerUps

                    else
                        if (playerColResult < -99 && playerColResult > -106)
                        {
                            el[elnum].destroy();
                            scoreDisplay.addScore(50);
                            calnoNor.audioHandler.PlayGameSound(snd_powerup);
                            switch (playerColResult)
                            {
                                case -100:  // MULTI SHOT
                                    // multi5shot is decided before the ammo refill, so only a
                                    // second pickup taken while ammo remains gives the 5-shot
                                    // form. Ammo is set to 80 (or 20), not added, and the
                                    // remaining count is lost.
                                    multi5shot = multiShotCount > 0;
                                    multiShotCount = calnoNor.player[0].diff < 3 ? 80 : 20;
                                    updateWeaponType(WeaponType.MultiShot);
                                    if (multi5shot)
                                    {
                                        setCurrentVis(new Vis_multishot5(calnoNor));
                                    }
                                    else
                                    {
                                        setCurrentVis(new Vis_multishot(calnoNor));
                                    }
                                    break;
                                case -101:  // DRONE
                                    // The first drone pickup fills the left slot, the next fills
                                    // the right and unlocks 4, and a pickup with both active gives
                                    // only the score and sound. Each new drone is built fresh at
                                    // the same offsets.
                                    if (DroneLeft.Visible)
                                    {
                                        if (!DroneRight.Visible)
                                        {
                                            DroneRight = new GameElement2D(calnoNor, droneObj, Vector2.Zero, calnoNor.rn);
                                            DroneRight.setMasterTo(player_el, new Vector2(63f, 0f));
                                            DroneRight.Show();
                                            setCurrentVis(new Vis_drone(calnoNor));
                                            newAccomplishment(4);
                                        }
                                    }
                                    else
                                    {
                                        DroneLeft = new GameElement2D(calnoNor, droneObj, Vector2.Zero, calnoNor.rn);
                                        DroneLeft.setMasterTo(player_el, new Vector2(-38f, 0f));
                                        DroneLeft.Show();
                                        setCurrentVis(new Vis_drone(calnoNor));
                                    }
                                    break;
                                case -102: // LASER
                                    updateWeaponType(WeaponType.Laser);
                                    setCurrentVis(new Vis_laser(calnoNor));
                                    // Laser ammo is counted in drawn frames of visible beam, not
                                    // in shots; Draw spends it.
                                    laserCount = calnoNor.player[0].diff < 3 ? 200 : 50;
                                    break;
                                case -103: // BIG BOOMER
                                    updateWeaponType(WeaponType.BigBoomer);
                                    setCurrentVis(new Vis_bigboomer(calnoNor));
                                    // A single big boomer charge; firing it sets the count back to
                                    // 0.
                                    bigBoomerCount = 1;
                                    break;
                                case -104: // SHIELD
                                    // A new shield element starts on the 100 percent texture,
                                    // replacing any partly damaged one.
                                    Shield = new GameElement2D(calnoNor, shieldObj, Vector2.Zero, calnoNor.rn);
                                    Shield.setMasterTo(player_el, new Vector2(-4f, -3f));
                                    Shield.Show();
                                    setCurrentVis(new Vis_shield(calnoNor));
                                    break;
                            }
                        }

                    #endregion
                }
                else
                {
                    // No negative contact this frame, so the net counters are cleared and the next
                    // net contact starts from its top.
                    netDropCounter = 0f;
                    netDropSpeed = 0f;
                }

            #endregion

            #endregion
        }

        // ---

        protected override void HandleElementCollisions()
        {
            #region --- HANDLE COLLISIONS ---

            // Only visible armadas collide; ship positions are relative to their armada, so world
            // position is armada pos plus ship pos.
            for (int a = 0; a < enemyArmada.Count; a++)
            {
                if (enemyArmada[a].Visible)
                {

                    // -- DalneLor Style Collisions --

                    for (int b = 0; b < enemyArmada[a].enemyShip.Count; b++)
                    {
                        if (enemyArmada[a].enemyShip[b].Enabled)
                        {
                            // After a missile hit a ship shows texture 1 for 5 frames; this
                            // countdown restores texture 0.
                            if (enemyArmada[a].enemyShip[b].hitTextureCounter > 0)
                            {
                                enemyArmada[a].enemyShip[b].hitTextureCounter--;
                                if (enemyArmada[a].enemyShip[b].hitTextureCounter < 1)
                                {
                                    enemyArmada[a].enemyShip[b].texNum = 0;
                                }
                            }

                            #region Player
                            // Contact with an enabled ship hurts the player unless invulnerability
                            // is active, using precise collision.
                            if (hitSafety == 0f && player_el.collidedPrecise(enemyArmada[a].enemyShip[b].pos + enemyArmada[a].pos, enemyArmada[a].enemyShip[b].gameObj2D.size))
                            {
                                hitPlayer(shipHitDamage);
                            }
                            #endregion

                            #region Drone
                            // A drone touching a ship is destroyed once; the destroying check
                            // stops the scream repeating while its destroy effect plays.
                            if (DroneLeft.Visible && !DroneLeft.destroying)
                            {
                                if (DroneLeft.collidedPrecise(enemyArmada[a].enemyShip[b].pos + enemyArmada[a].pos, enemyArmada[a].enemyShip[b].gameObj2D.size))
                                {
                                    DroneLeft.destroy();
                                    calnoNor.audioHandler.PlayGameSound(snd_dronescream);
                                }
                            }
                            if (DroneRight.Visible && !DroneRight.destroying)
                            {
                                if (DroneRight.collidedPrecise(enemyArmada[a].enemyShip[b].pos + enemyArmada[a].pos, enemyArmada[a].enemyShip[b].gameObj2D.size))
                                {
                                    DroneRight.destroy();
                                    calnoNor.audioHandler.PlayGameSound(snd_dronescream);
                                }
                            }
                            #endregion
                        }
                    }

                    // -- BOMBS --

                    for (int i = 0; i < enemyArmada[a].bomb.Count(); i++)
                    {
                        if (enemyArmada[a].bomb[i].Enabled)
                        {

                            #region Player
                            // A bomb that hits the player is hidden so it cannot hit again next
                            // frame, and the flag blocks the no-bomb boss accomplishment.
                            if (hitSafety == 0f && player_el.collidedPrecise(enemyArmada[a].bomb[i]))
                            {
                                enemyArmada[a].bomb[i].Hide();
                                hitByBomb = true;
                                hitPlayer(bombHitDamage);                                
                            }
                            #endregion

                            #region Drone
                            // Drones also stop bombs: the bomb is hidden and the drone destroyed.
                            if (DroneLeft.Visible)
                            {
                                if (DroneLeft.collidedPrecise(enemyArmada[a].bomb[i]))
                                {
                                    enemyArmada[a].bomb[i].Hide();
                                    DroneLeft.destroy();
                                    calnoNor.audioHandler.PlayGameSound(snd_dronescream);
                                }
                            }
                            if (DroneRight.Visible)
                            {
                                if (DroneRight.collidedPrecise(enemyArmada[a].bomb[i]))
                                {
                                    enemyArmada[a].bomb[i].Hide();
                                    DroneRight.destroy();
                                    calnoNor.audioHandler.PlayGameSound(snd_dronescream);
                                }
                            }
                            #endregion
                        }
                    }

                    // -- MISSILES --

                    for (int b = 0; b < maxMissiles; b++)
                    {
                        // Each enabled weapon slot is tested against the armada's ships with
                        // square collision. On a hit, setting c to Count ends the inner loop, so
                        // one weapon damages at most one ship per frame.
                        if (weapon[b].Enabled)
                        {
                            for (int c = 0; c < enemyArmada[a].enemyShip.Count; c++)
                            {
                                if (enemyArmada[a].enemyShip[c].Enabled)
                                {
                                    if (!enemyArmada[a].enemyShip[c].destroying)
                                    {
                                        if (weapon[b].collidedSquare(enemyArmada[a].enemyShip[c].pos + enemyArmada[a].pos, enemyArmada[a].enemyShip[c].gameObj2D.size))
                                        {
                                            weapon[b].shipsHit++;
                                            // Counts ships this projectile has hit; the tenth and
                                            // each later hit call accomplishment 7, which
                                            // newAccomplishment grants only once.
                                            if (weapon[b].shipsHit >= 10)
                                            {
                                                newAccomplishment(7);
                                            }
                                            enemyArmada[a].enemyShip[c].damage(100);
                                            enemyArmada[a].enemyShip[c].texNum = 1;
                                            enemyArmada[a].enemyShip[c].hitTextureCounter = 5;
                                            c = enemyArmada[a].enemyShip.Count;
                                            // Score per hit is 10 x the weapon's multiplier x
                                            // precisionDamageToShip. Fired at a 2.0 multiplier on
                                            // difficulty 4, a hit gives 10 x 2 x 4 = 80.
                                            scoreDisplay.addScore((int)(10f * weapon[b].scoreMult * precisionDamageToShip));
                                            calnoNor.audioHandler.PlayGameSound(snd_hit);
                                        }
                                    }
                                }
                                else
                                {
                                    // Disabled ships are removed here, and c-- keeps the index on
                                    // the element that shifted down. This pruning runs only inside
                                    // the loop over enabled weapons, and the shrinking ship count
                                    // is what UpdateElement compares to shipsLeftTrigger.
                                    enemyArmada[a].enemyShip.RemoveAt(c--);
                                }
                            }
                        }
                    }
                }
            }

            #endregion

            // Base element collisions run after the armada checks.
            base.HandleElementCollisions();
        }

        // ---

        protected sealed override void UpdatePlayer()
        {
            // PLAYER
            if (!paralyzed)
            {
                // Normal texture and the base movement update; while paralyzed the base update is
                // skipped, so the player stays still with the paralyzed texture.
                player_el.texNum = 0;
                base.UpdatePlayer();
                // The multiplier uses the player's bottom edge (pos.Y + height - 1), negated
                // because up is negative Y. A bottom at y = -100 gives 0 steps and 1.0x; at y =
                // -1000, 1000 / 320 truncates to 3 for 2.5x.
                scoreMult = 1f + (int)(-(player_el.pos.Y + player_el.gameObj2D.size.Y - 1f) / scoreMultInterval) * 0.5f;
            }
            else
            {
                player_el.texNum = 1;
            }

        }

        // ---

        protected sealed override void UpdatePlatformerElements()
        {
            #region --- UPDATE PLATFORMERELEMENTS -------------------------

            // TRIGGERED MESSAGES

            if (new_plat_loaded)
            {
                // One message, sound and 50 points for the whole batch of platforms triggered
                // since the last call, however many appeared.
                setCurrentVis(new Vis_new_platform(calnoNor));
                calnoNor.audioHandler.PlayGameSound(snd_new_platform);
                scoreDisplay.addScore(50);
            }
            // Cleared every call, so one batch cannot announce twice.
            new_plat_loaded = false;

            #endregion

            // The base platform update runs after the message is handled.
            base.UpdatePlatformerElements();
        }

        // ---

        protected sealed override void HandleCam()
        {
            #region --- custom cam ---

            // custom cam
            if (gps.ThumbStickRight.Y > .2f || gps.ThumbStickRight.Y < -.2f)
            {
                // The right stick beyond a 0.2 dead zone moves the view 10 px per frame at full
                // tilt, clamped to 350 px either way; pushing up lowers customCam.Y, which moves
                // the view up.
                customCam.Y -= gps.ThumbStickRight.Y * 10f;
                if (customCam.Y > 350f)
                {
                    customCam.Y = 350f;
                }
                else
                    if (customCam.Y < -350f)
                    {
                        customCam.Y = -350f;
                    }
            }
            else
            {
                // With the stick centred the offset returns by 10 px per frame and snaps to 0
                // inside 10 px. From 25 it goes to 15, then 5, then 0.
                if (customCam.Y > 0f)
                {
                    customCam.Y -= 10f;
                }
                if (customCam.Y < 0f)
                {
                    customCam.Y += 10f;
                }
                if (Math.Abs(customCam.Y) < 10f)
                {
                    customCam.Y = 0f;
                }
            }

            #endregion

            #region --- player cam ---

            // The camera eases toward keeping the player 550 px below its top edge, moving 1/64 of
            // the difference per frame. If the player is 614 px below the top, the camera moves
            // down 1 px.
            float camMove = ((player_el.pos.Y - cam.Y) - 550f) / 64f;
            // Downward camera movement per frame is capped at the player's jumpStrength.
            if (camMove > player_el.jumpStrength)
            {
                camMove = player_el.jumpStrength;
            }
            if (bosslevel)
            {
                // On boss levels upward camera movement is capped at 10 px per frame.
                if (camMove < -10f)
                {
                    camMove = -10f;
                }
            }
            cam.Y += camMove;
            // Hard floor: whatever easing and caps allow, the player never sits more than 550 px
            // below the camera's top edge, so falls are followed at once.
            if (cam.Y < player_el.pos.Y - 550f)
            {
                cam.Y = player_el.pos.Y - 550f;
            }

            #endregion

            // The base camera handling runs after these adjustments.
            base.HandleCam();
        }

        // ---

        protected sealed override void GameSpecificUpdate(GameTime gameTime)
        {
            #region --- OTHER ---

            // Messages update first, then armadas (which may spawn, push or clear and set new
            // messages), then weapons, then the HUD displays.
            UpdateVis(gameTime);
            UpdateEnemyArmada(gameTime, gps);
            UpdateWeapons(gps);
            scoreDisplay.Update(gameTime);
            levelDisplay.Update(gameTime);
            weaponAndHealthDisplay.Update(gameTime);

            #endregion

            base.GameSpecificUpdate(gameTime);
        }

        // ---

        protected sealed override void HandlePause(GameTime gameTime)
        {
            #region --- PAUSE ---

            // Menu routing: options first, then accomplishments, then the main pause menu. Only
            // one of them receives input each frame.
            if (optionsMenuUp)
            { // OPTIONS
                String results = optionsMenu.Update(gameTime);
                // Accepting or cancelling options saves settings and resumes play. Clearing
                // jumpButtonReleased means the button that closed the menu does not count as a
                // fresh press, and the armada push checks this flag.
                if (results == "accept" || results == "cancelled")
                {
                    IxDrake.savePlayerSettings();
                    paused = false;
                    optionsMenuUp = false;
                    player_el.jumpButtonReleased = false;
                }
                else
                    if (results == "accomplishments")
                    {
                        IxDrake.savePlayerSettings();
                        optionsMenu = null;
                        optionsMenuUp = false;
                        accomplishmentsMenu =
                            new AccomplishmentMenu(IxDrake, calnoNor.player[0].accomplishments);
                    }
            }
            else
                if (accomplishmentsMenu != null)
                { // ACCOMPLISHMENTS
                    String results = accomplishmentsMenu.Update(gameTime);
                    // Cancelling the accomplishments screen resumes play directly, not the options
                    // menu.
                    if (results == "cancelled")
                    {
                        accomplishmentsMenu = null;
                        paused = false;
                        optionsMenuUp = false;
                        player_el.jumpButtonReleased = false;
                    }
                }
                else
                { // MAIN PAUSE
                    String results = pauseMenu.Update(gameTime);
                    // Cancel in the main menu becomes save-and-exit when the game is already over
                    // (after death) and continue otherwise.
                    if (results == "cancelled")
                    {
                        if (calnoNor.player[0].gameOver)
                        {
                            results = "saveexit";
                        }
                        else
                        {
                            results = "continue";
                        }
                    }
                    if (results == "continue")
                    {
                        paused = false;
                        player_el.jumpButtonReleased = false;
                    }
                    // Choosing options opens a new options menu for the player; it stays up until
                    // its own result closes it.
                    if (results == "options")
                    {
                        optionsMenu = new OptionsMenu(calnoNor, calnoNor.player[0]);
                        optionsMenuUp = true;
                    }
                    else
                        if (results == "restart")
                        {
                            // Restart, save-and-exit and end-of-game all mark the game over and
                            // record their exit type before leaving.
                            calnoNor.player[0].gameOver = true;
                            levelExitType = LevelExitType.RestartLevel;
                            Exit();
                        }
                        else
                            if (results == "saveexit")
                            {
                                calnoNor.player[0].gameOver = true;
                                levelExitType = LevelExitType.SaveAndExit;
                                Exit();
                            }
                            else
                                if (results == "endpost")
                                {
                                    calnoNor.player[0].gameOver = true;
                                    levelExitType = LevelExitType.EndGame;
                                    Exit();
                                }
                }

            #endregion

            base.HandlePause(gameTime);
        }

        // ---

        protected sealed override void UpdateElement(int e)
        {
            #region --- HANDLE ELEMENT ---

            // BOSS
            if (bosslevel)
            {
                // Boss rules: an element whose armada drops to shipsLeftTrigger ships while the
                // element is above y = -150 makes that armada slam the level side. Its health is
                // set to 50 as a marker.
                if (el[e].Enabled && !el[e].destroying)
                {
                    // A marked element (health exactly 50) is destroyed once its armada is
                    // returning, so each slam trigger fires once.
                    if (el[e].health == 50f && enemyArmada[el[e].armadaNumTrigger].isReturning)
                    {
                        el[e].destroy();
                    }
                    if (enemyArmada[el[e].armadaNumTrigger].enemyShip.Count <= el[e].shipsLeftTrigger)
                    {
                        if (el[e].pos.Y < -150f)
                        {
                            enemyArmada[el[e].armadaNumTrigger].slamSide(this);
                            el[e].health = 50f;
                        }
                    }
                }
            }

            // TRIGGER
            else
                if (!el[e].Enabled && !el[e].destroyed)
                {
                    // Non-boss triggers apply only to hidden, not-yet-destroyed elements with no
                    // master; slaved elements follow their master instead.
                    if (el[e].master == null)
                    {
                        if (el[e] is PlatSafetyNet)
                        {
                            // A safety net appears once the player is more than 10 grid cells (320
                            // px with the 32 px grid) above it.
                            if (player_el.pos.Y < el[e].pos.Y - 10f * gridSize.Y)
                            {
                                el[e].Show();
                            }
                        }
                        else
                        {
                            // Other trigger elements appear when their armada is down to
                            // shipsLeftTrigger ships, and set new_plat_loaded for the message and
                            // bonus.
                            if (enemyArmada[el[e].armadaNumTrigger].enemyShip.Count <= el[e].shipsLeftTrigger)
                            {
                                el[e].Show();
                                new_plat_loaded = true;
                                // Paralyzer glows are cloaked as they appear, and paralyzer
                                // emitters have their first emitter's delay counter reset to 0.
                                if (el[e] is ParalyzerGlow)
                                {
                                    el[e].Cloak();
                                }
                                if (el[e].gameObj2D is ParalyzerEmitter)
                                {
                                    el[e].particleEmitter[0].delaycounter = 0;
                                }
                            }
                        }
                    }
                }
            // UPDATE
            if (el[e].Enabled)
            {
                // Only enabled elements get the base per-element update; hidden triggers are only
                // checked above.
                base.UpdateElement(e);
            }

            #endregion
        }

        // ---

        public void setCurrentVis(Vis vis)
        {
            // The death skull is sticky: once it is current, no other message can replace it, so
            // its finish in UpdateVis is never cut short.
            if (!(currentVis is Vis_Skull))
            {
                currentVis = vis;
            }
        }

        // ---

        public void UpdateVis(GameTime gameTime)
        {
            if (currentVis != null)
            {
                // The message runs each frame; the skull's finish ends the run.
                currentVis.Update(this, gameTime);
                if (currentVis.alldone && currentVis is Vis_Skull)
                {
                    // After the skull, the player is dead and the game over. With a usable save
                    // slot a pause menu opens (quitting still barred on a Level_1); without one,
                    // the level exits as EndGame.
                    calnoNor.player[0].gameOver = true;
                    calnoNor.player[0].health = 0f;
                    if (gameSlotNum >= 0 && !calnoNor.player[0].saveGameDisabled)
                    {
                        bool QuitAllowed = !(this is Level_1);
                        pauseMenu = new PauseMenu(calnoNor, false, true, false, QuitAllowed);
                        paused = true;
                    }
                    else
                    {
                        levelExitType = LevelExitType.EndGame;
                        Exit();
                    }
                }
            }
        }

        // ---

        public void UpdateWeapons(GpadState gps)
        {
            // Shockwave
            if (shockwaveVisible)
            {
                // Each update the shockwave rises 32 px and grows 1.5 times. From 0.5 it passes 16
                // on the ninth update (about 19.2), so it shows for nine updates.
                shockwavePos.Y -= 32f;
                shockwaveScale *= 1.5f;
                if (shockwaveScale > 16f)
                {
                    shockwaveVisible = false;
                }
            }

            // Shield
            if (Shield != null)
            {
                Shield.Update();
            }

            // Missiles
            if (missileDelayCounter > 0)
            {
                missileDelayCounter--;
            }
            for (int i = 0; i < maxMissiles; i++)
            {
                if (weapon[i].Enabled)
                {
                    weapon[i].Update(player_el);
                    // A big boomer shakes the screen once, on the first update where it is
                    // destroying; hasShaken stops repeats during the explosion.
                    if (weapon[i] is BigBoomer && weapon[i].destroying && !weapon[i].hasShaken)
                    {
                        weapon[i].hasShaken = true;
                        ShakeScreen();
                    }
                }
            }

            // Drone
            DroneLeft.Update();
            DroneRight.Update();

            // A dead player cannot fire or switch weapons.
            if (calnoNor.player[0].health > 0f)
            {
                // The right trigger always fires the basic missile from 16 px right of and 12 px
                // above the player. copyVisible[0] and [1] record which drones were active and not
                // dying at launch.
                if (gps.TriggerRight > .5f)
                {
                    if (missileDelayCounter == 0)
                    {
                        shotsFired++;
                        weapon[nextMissile] =
                            new Missile(calnoNor, missileObj, (player_el.pos + new Vector2(16f, -12f)));
                        weapon[nextMissile].copyVisible[0] = DroneLeft.Visible && !DroneLeft.destroying;
                        weapon[nextMissile].copyVisible[1] = DroneRight.Visible && !DroneRight.destroying;
                        // The multiplier at launch is stored with the shot, so hits score at the
                        // height where it was fired.
                        weapon[nextMissile].scoreMult = scoreMult;
                        nextMissile++;
                        // The ring wraps: after slot maxMissiles - 1 the next shot takes slot 0,
                        // replacing whatever was there.
                        if (nextMissile == maxMissiles)
                        {
                            nextMissile = 0;
                        }
                        missileDelayCounter = missileDelay;
                        calnoNor.audioHandler.PlayGameSound(snd_missile);
                    }
                }
                // The left trigger fires the selected special weapon. Its else branch also runs
                // whenever the plain missile is selected, which releases waitForTriggerRelease.
                if (weaponType != WeaponType.Missile && gps.TriggerLeft > .5f)
                {
                    if (!waitForTriggerRelease)
                    {
                        if (missileDelayCounter == 0)
                        {
                            shotsFired++;
                            switch (weaponType)
                            {
                                case WeaponType.MultiShot:
                                    weapon[nextMissile] =
                                        new MultiShot(calnoNor, multiShotObj, (player_el.pos + new Vector2(16f, -12f)));
                                    // The 5-shot upgrade turns on copyVisible slots 2 and 3 in
                                    // addition to the normal multi-shot.
                                    if (multi5shot)
                                    {
                                        weapon[nextMissile].copyVisible[2] = true;
                                        weapon[nextMissile].copyVisible[3] = true;
                                    }
                                    // Multi-shot ammo is spent per shot; at 0 the weapon falls
                                    // back by the priority in autoUpdateWeaponType.
                                    multiShotCount--;
                                    if (multiShotCount < 1)
                                    {
                                        autoUpdateWeaponType();
                                    }
                                    calnoNor.audioHandler.PlayGameSound(snd_missile);
                                    break;
                                case WeaponType.BigBoomer:
                                    weapon[nextMissile] =
                                        new BigBoomer(calnoNor, bigBoomerObj, (player_el.pos + new Vector2(8f, -24f)), snd_explosion);
                                    calnoNor.audioHandler.PlayGameSound(snd_bigboomerlaunch);
                                    // A single-use weapon: the charge is cleared and the selection
                                    // moves on right after launch.
                                    bigBoomerCount = 0;
                                    autoUpdateWeaponType();
                                    break;
                                // A laser launch spends no ammo here; Draw spends laserCount while
                                // the beam is visible.
                                case WeaponType.Laser:
                                    weapon[nextMissile] =
                                        new Laser(calnoNor, laserObj, (player_el.pos + new Vector2(16f, -12f)));
                                    calnoNor.audioHandler.PlayGameSound(snd_laser);
                                    break;
                            }
                            // All special weapons share the ring, the stored multiplier and the
                            // cooldown with the basic missile.
                            weapon[nextMissile].scoreMult = scoreMult;
                            nextMissile++;
                            if (nextMissile == maxMissiles)
                            {
                                nextMissile = 0;
                            }
                            missileDelayCounter = missileDelay;

                        }
                    }
                }
                else
                {
                    waitForTriggerRelease = false;
                }
                // D-pad up, left and right select big boomer, multi-shot or laser, but only while
                // that weapon has ammo.
                if (gps.DPadUp == ButtonState.Pressed)
                {
                    if (bigBoomerCount > 0)
                    {
                        updateWeaponType(WeaponType.BigBoomer);
                    }
                }
                if (gps.DPadLeft == ButtonState.Pressed)
                {
                    if (multiShotCount > 0)
                    {
                        updateWeaponType(WeaponType.MultiShot);
                    }
                }
                if (gps.DPadRight == ButtonState.Pressed)
                {
                    if (laserCount > 0)
                    {
                        updateWeaponType(WeaponType.Laser);
                    }
                }
            }
        }

        // ---

        private void updateWeaponType(WeaponType weaponType)
        {
            // Arming the release wait makes the player let go of the left trigger before the new
            // weapon fires, then the HUD is refreshed for the new weapon.
            waitForTriggerRelease = true;
            this.weaponType = weaponType;
            weaponAndHealthDisplay.reset(weaponType, multi5shot);
        }
        private void autoUpdateWeaponType()
        {
            // Fallback order when a weapon runs dry: big boomer, then laser, then multi-shot, then
            // the plain missile.
            if (bigBoomerCount > 0)
            {
                updateWeaponType(WeaponType.BigBoomer);
            }
            else
                if (laserCount > 0)
                {
                    updateWeaponType(WeaponType.Laser);
                }
                else
                    if (multiShotCount > 0)
                    {
                        updateWeaponType(WeaponType.MultiShot);
                    }
                    else
                    {
                        updateWeaponType(WeaponType.Missile);
                    }
        }

        // ---

        public virtual void UpdateEnemyArmada(GameTime gameTime, GpadState gps)
        {
            // Visible armadas may be pushed and are updated; hidden ones are checked for spawning
            // once the camera climbs past their spawn height.
            for (int i = 0; i < enemyArmada.Count; i++)
            {
                if (enemyArmada[i].Visible)
                {

                    // PUSH ENEMY ARMADA
                    if (enemyArmada[i].pushDelayCounter > 0)
                    {
                        enemyArmada[i].pushDelayCounter--;
                    }
                    else
                    {
                        // A fresh A press while the player is rising pushes the armada 250 px up,
                        // except on difficulty 2 and 5, and restarts its push cooldown. Each
                        // visible armada is checked, so one press can push several.
                        if (gps.A == ButtonState.Pressed && player_el.jumpButtonReleased)
                        {
                            if (player_el.dropSpeed < 0f)
                            {
                                if (calnoNor.player[0].diff != 2 && calnoNor.player[0].diff != 5)
                                {
                                    enemyArmada[i].pos.Y -= 250f;
                                    enemyArmada[i].pushDelayCounter = enemyArmada[i].pushDelay;
                                    // The shockwave starts 32 px above the player at half scale;
                                    // UpdateWeapons grows and lifts it.
                                    shockwavePos = player_el.pos - new Vector2(0f, 32f);
                                    shockwaveScale = 0.5f;
                                    shockwaveVisible = true;
                                    calnoNor.audioHandler.PlayGameSound(snd_shockwave);
                                }
                            }
                        }
                    }

                    // UPDATE ARMADA
                    enemyArmada[i].Update(this, gameTime, cam, player_el);

                    // TRIGGERED MESSAGES                
                    if (!enemyArmada[i].Visible)
                    {
                        setCurrentVis(new Vis_armada_destroyed(calnoNor));
                        scoreDisplay.addScore(100);
                        // Efficiency is ships in the wave per shot fired, as a percentage. 10
                        // ships cleared with 5 shots gives 200, which also counts as bonus points.
                        // Both counters are reset when a wave appears, so each wave is scored on
                        // its own; a wave cleared without a shot of its own counts as one shot.
                        int effmult = (int)((totalShips / MathHelper.Max(shotsFired, 1f)) * 100f);
                        levelDisplay.updateMessage("EFFICIENCY BONUS " + effmult + "%");
                        scoreDisplay.addScore(effmult);
                        levelDisplay.newTip(enemyArmada[i].tipNum);
                        // Efficiency of at least 100 percent unlocks 5 and at least 300 percent
                        // unlocks 6.
                        if (effmult >= 100)
                        {
                            newAccomplishment(5);
                        }
                        if (effmult >= 300)
                        {
                            newAccomplishment(6);
                        }
                        // Clearing the last wave in the list with health still equal to its value
                        // at level start unlocks 8.
                        if (i + 1 == enemyArmada.Count && calnoNor.player[0].health == healthAtStart)
                        {
                            newAccomplishment(8);
                        }
                        // Clearing a wave on the boss level unlocks 3, also 0 on difficulty 5 and
                        // 9 if no bomb hit the player.
                        if (this is Level_Boss)
                        {
                            newAccomplishment(3);
                            if (calnoNor.player[0].diff == 5)
                            {
                                newAccomplishment(0);
                            }
                            if (!hitByBomb)
                            {
                                newAccomplishment(9);
                            }
                        }
                    }
                }
                else
                    if (!enemyArmada[i].destroyed && cam.Y < enemyArmada[i].spawnHeight)
                    {
                        enemyArmada[i].Show(cam);
                        setCurrentVis(new Vis_new_armada(calnoNor));
                        calnoNor.audioHandler.PlayGameSound(snd_new_armada);
                        // Shows, for example, "WAVE 2/5" after the level name for the second of
                        // five armadas.
                        levelDisplay.updateMessage(levelNameString + "   WAVE " + (i + 1) + "/" + enemyArmada.Count);
                        shotsFired = 0f;
                        totalShips = (float)enemyArmada[i].enemyShip.Count();
                    }
            }
        }

        // ---

        public void hitPlayer(int damage)
        {
            // Hits on a dead player are ignored; callers already skip hits while hitSafety is
            // above zero.
            if (calnoNor.player[0].health > 0f)
            {
                // An active shield takes the hit instead: light rumble, next damage texture, 25
                // shield damage and half a second of hit-safety fade. Shatter plays if this hit
                // started its destruction, and a clang otherwise.
                if (Shield.Visible && !Shield.destroying)
                {
                    calnoNor.player[0].gpad.HighRumble(0.05f, .25f);
                    Shield.texNum++;
                    Shield.damage(25);
                    hitSafety = 0.5f;
                    if (Shield.destroying)
                    {
                        calnoNor.audioHandler.PlayGameSound(snd_shatter);
                    }
                    else
                    {
                        calnoNor.audioHandler.PlayGameSound(snd_shieldHit);
                    }
                }
                else
                {
                    // Unshielded hits rumble hard and subtract the difficulty damage. Surviving
                    // starts the hit-safety fade; health 12 taking a 30-point ship hit drops to
                    // -18, which is clamped to 0.
                    calnoNor.player[0].gpad.HighRumble(0.75f, .25f);
                    calnoNor.player[0].health -= damage;
                    if (calnoNor.player[0].health > 0f)
                    {
                        hitSafety = 0.5f;
                        calnoNor.audioHandler.PlayGameSound(snd_playerHit);
                    }
                    else
                    {
                        // Death: the skull message (sticky in setCurrentVis), the death sound, and
                        // destroying the player, which plays the blood burst set in the
                        // constructor.
                        calnoNor.player[0].health = 0f;
                        setCurrentVis(new Vis_Skull(calnoNor));
                        calnoNor.audioHandler.PlayGameSound(snd_playerDead);
                        player_el.destroy();
                    }
                }
            }
        }

        // ---

        public void newAccomplishment(int accnum)
        {
            // Accomplishments unlock only while saving is enabled, and each index only once per
            // player record; only a first unlock reaches the level display.
            if (!calnoNor.player[0].saveGameDisabled)
            {
                if (!calnoNor.player[0].accomplishments[accnum])
                {
                    accomplishmentMade = true;
                    calnoNor.player[0].accomplishments[accnum] = true;
                    levelDisplay.newAccomplishment(accnum);
                }
            }
        }

        // ---

        public override void Draw(GameTime gameTime)
        {           
            // Everything world-space is drawn relative to the camera plus the manual offset and
            // the screen-shake offset.
            Vector2 renderCam = cam + customCam + shakerCam;
            if (!stillLoading)
            {
                // permanentVis and the current message draw before the world so they sit behind
                // it; the skull is drawn later, above the HUD.
                if (permanentVis != null)
                {
                    permanentVis.Draw(this, gameTime);
                }
                if (!(currentVis is Vis_Skull))
                {
                    if (currentVis != null)
                    {
                        // The player setting can turn off ordinary messages, but not the skull.
                        if (!IxDrake.savablePlayerSettings.visualizationsDisabled)
                        {
                            currentVis.Draw(this, gameTime);
                        }
                    }
                }

                #region Draw Graphics

                base.Draw(gameTime);

                #region SCORING MARKERS

                // One marker every 320 px from y = 0 up to highestPlatformElement, labelled 1x,
                // 1.5x, 2x and so on to match the multiplier formula. With highestPlatformElement
                // at -1000, markers land at 0, -320, -640 and -960, labelled 1x to 2.5x.
                if (!hidemarkers)
                {
                    float xMul = 1f;
                    for (int i = 0; i > highestPlatformElement; i -= (int)scoreMultInterval)
                    {
                        calnoNor.alphaBatch.Draw(scoringMarker,
                            calnoNor.screenRectangle(new Vector2(160f, i - renderCam.Y - 32f), scoringMarker), Color.White);
                        calnoNor.alphaBatch.DrawString(calnoNor.mainFont,
                            (xMul) + "x",
                            new Vector2(175f, i - renderCam.Y - 42f) * calnoNor.screenScalerLogicalToPhysical,
                            Color.White, 0f, Vector2.Zero, calnoNor.screenScalerLogicalToPhysical.X, SpriteEffects.None, 0f);
                        xMul += .5f;
                    }
                }

                #endregion

                #region OBJ/POWER-UP MARKERS

                if (DroneLeft.Visible)
                {
                    DroneLeft.Draw(renderCam);
                }
                if (DroneRight.Visible)
                {
                    DroneRight.Draw(renderCam);
                }
                if (Shield.Visible)
                {
                    Shield.Draw(renderCam);
                }
                // Every ring slot is drawn. Each slot holding a visible laser spends one laser
                // ammo per drawn frame, and at 0 the weapon falls back automatically.
                for (int w = 0; w < maxMissiles; w++)
                {
                    weapon[w].Draw(renderCam);
                    if (weapon[w] is Laser)
                    {
                        if (weapon[w].Visible)
                        {
                            laserCount--;
                            if (laserCount < 1)
                            {
                                laserCount = 0;
                                autoUpdateWeaponType();
                            }
                        }
                    }
                }

                #endregion

                #region ARMADA

                for (int i = 0; i < enemyArmada.Count; i++)
                {
                    enemyArmada[i].Draw(gameTime, renderCam);
                }

                #endregion

                #region HUD

                if (!hidescore)
                {
                    scoreDisplay.Draw(gameTime);
                }
                // The warning lists each reason saving is off, for example "**
                // GAME/SCORE/ACCOMPLISHMENT SAVING DISABLED - No Storage Device **".
                if (calnoNor.player[0].saveGameDisabled || calnoNor.storageHandler.Device == null)
                {
                    String message = "** GAME/SCORE/ACCOMPLISHMENT SAVING DISABLED ";
                    if (calnoNor.player[0].saveGameDisabled)
                    {
                        message += "- " + calnoNor.player[0].saveGameDisabledReason;
                    }
                    if (calnoNor.storageHandler.Device == null)
                    {
                        message += "- No Storage Device";
                    }
                    message += " **";
                    centerString(calnoNor.mainFont, message, new Vector2(640f, 120f), Color.Firebrick);
                }
                // hidehealth also hides the level display with the weapon and health panel.
                if (!hidehealth)
                {
                    weaponAndHealthDisplay.Draw(multiShotCount, laserCount, bigBoomerCount, gotDiamonds, totalDiamonds);
                    levelDisplay.Draw(gameTime);
                }

                #endregion

                #endregion

                #region Hit Safety

                // The overlay's alpha equals hitSafety and drops by 0.02 per drawn frame, so 0.5
                // clears in 25 frames. Hits can land again only once it reaches 0, so the
                // invulnerability window is counted in drawn frames.
                if (hitSafety > 0f)
                {
                    calnoNor.alphaBatch.Draw(hitSafetyTex, calnoNor.fullScreenRectangle
                        , Color.White * hitSafety);
                    hitSafety -= 0.02f;
                    if (hitSafety < 0f)
                    {
                        hitSafety = 0f;
                    }
                }

                #endregion

                // The skull is drawn after the HUD so it covers everything but the shockwave and
                // pause menus.
                if (currentVis is Vis_Skull)
                {
                    currentVis.Draw(this, gameTime);
                }

                #region Others

                textpos = new Vector2(100f, 100f);

                if (shockwaveVisible)
                {
                    // The shockwave is centred on shockwavePos by subtracting half of its scaled
                    // width and height.
                    Vector2 shockwaveDrawPos = shockwavePos - renderCam - new Vector2((float)shockwaveTex.Width, (float)shockwaveTex.Height) * shockwaveScale * 0.5f;
                    calnoNor.alphaBatch.Draw(shockwaveTex,
                        calnoNor.screenRectangle(shockwaveDrawPos, shockwaveTex.Width * shockwaveScale,
                            shockwaveTex.Height * shockwaveScale), Color.White);
                }

                #endregion

                // Menus draw last, over everything, following the same priority HandlePause uses:
                // options, then accomplishments, then the main pause menu.
                if (paused)
                {
                    if (optionsMenuUp)
                    {
                        optionsMenu.Draw(gameTime);
                    }
                    else
                        if (accomplishmentsMenu != null)
                        {
                            accomplishmentsMenu.Draw(gameTime);
                        }
                        else
                        {
                            pauseMenu.Draw(gameTime);
                        }
                }
            }
        }

        // ---
    }
}
