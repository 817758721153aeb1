/*
 * Builds the level content of a platformer stage on a grid. The constructor creates shared
 * template objects and particle emitters once. The placement helpers then wrap those templates, or
 * the object most recently added to obj, in world elements and append them to el. Placement
 * converts a grid cell to a position with a column offset of 5 and a flipped row, and keeps
 * highestPlatformElement up to date. It can also link an element to kills in an enemy armada,
 * hiding the element until then unless the level is a boss level. The value of player[0].diff
 * decides whether vanishing platforms vanish and whether safety nets are placed.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using BelvoMex;
using BelvoMex.Game2D;
using BelvoMex.Game2D.Particles;
using BelvoMex.Menu;
using BelvoMex.Game2D.Platformer;

namespace DalneLor
{
    /// <summary>
    /// The level-building helpers for a derived level; each helper appends to the inherited el
    /// array and raises els, so calls must happen in the order the elements should stack.
    /// </summary>
    public class PlatformerLevelMaker : PlatformerLevel_IAIS
    {
        /// <summary>
        /// Template objects built once in the constructor; every placed element wraps one of these
        /// rather than loading its own sprite.
        /// </summary>
        private GameObj2D spikeObj, spikeboxObj, ParalyzerObj_L, ParalyzerObj_R, ParalyzerObj_T, ParalyzerObj_B, ParalyzerObj, ParalyzerObjV, ParalyzerFXObj, ParalyzerFXObjV, ParalyzerGlowL, ParalyzerGlowR, ParalyzerGlowT, ParalyzerGlowB, FireballShooterLObj, FireballShooterRObj, FireballLObj, FireballRObj, diamondObj, diamondFXObj, diamondSparkleFXObj, blowerLObj, blowerRObj, blowerLParticles, blowerRParticles, fallBallLObj, fallBallRObj, fallBallEmitterObj, safetyNetObj;
        /// <summary>
        /// Five power-up templates indexed by the integer value of PowerUp in PlatPowerUp.
        /// </summary>
        private GameObj2D[] powerUpObj;
        /// <summary>
        /// Four emitters attached to every exit door object that addPortal creates.
        /// </summary>
        private ParticleEmitter2D exitParticles, exitParticles1, exitParticles2, exitParticles3;
        /// <summary>
        /// Grid cursor for DiamondString. The row moves down by one after each string, so
        /// consecutive calls lay out rows of a pattern.
        /// </summary>
        private int diamondx, diamondy;

        public PlatformerLevelMaker(CalnoNorGame game, int gameSlotNum, LoadScreen loadScreen)
            : base(game, gameSlotNum, loadScreen)
        {
            spikeObj = new GameObj2D(calnoNor, "GroundEnemies\\spr_spikes");
            // The spikes, fireballs and fall balls share colResult -1; each other template sets
            // its own value or keeps the default.
            spikeObj.colResult = -1;
            spikeObj.collisionType = CollisionType2D.Solid;
            spikeboxObj = new GameObj2D(calnoNor, "GroundEnemies\\spr_spikebox");

            ParalyzerObj = new GameObj2D(calnoNor, "GroundEnemies\\ani_paralyzer", 4, 1, 0, 2);
            ParalyzerObj.collisionType = CollisionType2D.Solid;
            ParalyzerObj.colResult = -777;
            ParalyzerObjV = new GameObj2D(calnoNor, "GroundEnemies\\ani_paralyzer_v", 1, 4, 0, 2);
            ParalyzerObjV.collisionType = CollisionType2D.Solid;
            ParalyzerObjV.colResult = -777;
            ParalyzerFXObj = new GameObj2D(calnoNor, "GroundEnemies\\spr_paralyzerFX");
            ParalyzerFXObj.collisionType = CollisionType2D.Solid;
            ParalyzerFXObj.additive = true;
            ParalyzerFXObjV = new GameObj2D(calnoNor, "GroundEnemies\\spr_paralyzerFX_v");
            ParalyzerFXObjV.collisionType = CollisionType2D.Solid;
            ParalyzerFXObjV.additive = true;
            // The spark emitter is fully configured before it is copied into the side variants
            // below, so the copies inherit its cluster, fade, gravity, speed and delay settings.
            ParticleEmitter2D ParalyzerParticles = new ParticleEmitter2D(calnoNor, "Particles\\spr_paralyzer_spark", 0, 0, 10, calnoNor.rn);
            ParalyzerParticles.setClusterSize(10, 10);
            ParalyzerParticles.setDirection(2.0f, 100.0f);
            ParalyzerParticles.setEmitterOffset(32, 16);
            ParalyzerParticles.setEmitterSize(1, 1);
            ParalyzerParticles.setFade(0, 0, 0.03f, 0.03f, false);
            ParalyzerParticles.setGravity(10.0f, 0.3f);
            ParalyzerParticles.setSpeed(1.0f, 3.0f);
            ParalyzerParticles.setDelay(151, 151);
            ParalyzerParticles.additive = true;
            // Update(Vector2.Zero) is run after each emitter's settings are changed, here and for
            // the emitters below.
            ParalyzerParticles.Update(Vector2.Zero);
            // Copy of the spark emitter that then gets its own direction range and offset; the T
            // and B copies do the same.
            ParticleEmitter2D ParalyzerParticles_L = new ParticleEmitter2D(calnoNor, ParalyzerParticles);
            ParalyzerParticles_L.setDirection(-100.0f, -2.0f);
            ParalyzerParticles_L.setEmitterOffset(0, 16);
            ParalyzerParticles_L.Update(Vector2.Zero);
            ParticleEmitter2D ParalyzerParticles_T = new ParticleEmitter2D(calnoNor, ParalyzerParticles);
            ParalyzerParticles_T.setDirection(110.0f, 260.0f);
            ParalyzerParticles_T.setEmitterOffset(16, 64);
            ParalyzerParticles_T.Update(Vector2.Zero);
            ParticleEmitter2D ParalyzerParticles_B = new ParticleEmitter2D(calnoNor, ParalyzerParticles);
            ParalyzerParticles_B.setDirection(-80.0f, 80.0f);
            ParalyzerParticles_B.setEmitterOffset(16, 0);
            ParalyzerParticles_B.Update(Vector2.Zero);
            // Each end cap gets a fresh copy of one spark emitter, so the four caps do not share
            // an emitter instance.
            ParalyzerObj_L = new ParalyzerEmitter(calnoNor, "GroundEnemies\\spr_Paralyzer_l");
            ParalyzerObj_L.addParticleEmitter(new ParticleEmitter2D(calnoNor, ParalyzerParticles));
            ParalyzerObj_L.collisionType = CollisionType2D.Solid;
            ParalyzerObj_R = new ParalyzerEmitter(calnoNor, "GroundEnemies\\spr_Paralyzer_r");
            ParalyzerObj_R.addParticleEmitter(new ParticleEmitter2D(calnoNor, ParalyzerParticles_L));
            ParalyzerObj_R.collisionType = CollisionType2D.Solid;
            ParalyzerObj_T = new ParalyzerEmitter(calnoNor, "GroundEnemies\\spr_Paralyzer_t");
            ParalyzerObj_T.addParticleEmitter(new ParticleEmitter2D(calnoNor, ParalyzerParticles_T));
            ParalyzerObj_T.collisionType = CollisionType2D.Solid;
            ParalyzerObj_B = new ParalyzerEmitter(calnoNor, "GroundEnemies\\spr_Paralyzer_b");
            ParalyzerObj_B.addParticleEmitter(new ParticleEmitter2D(calnoNor, ParalyzerParticles_B));
            ParalyzerObj_B.collisionType = CollisionType2D.Solid;

            ParalyzerGlowL = new GameObj2D(calnoNor, "GroundEnemies\\spr_paralyzerGlowL");
            ParalyzerGlowL.collisionType = CollisionType2D.Solid;
            ParalyzerGlowL.additive = true;
            ParalyzerGlowR = new GameObj2D(calnoNor, "GroundEnemies\\spr_paralyzerGlowR");
            ParalyzerGlowR.collisionType = CollisionType2D.Solid;
            ParalyzerGlowR.additive = true;
            ParalyzerGlowT = new GameObj2D(calnoNor, "GroundEnemies\\spr_paralyzerGlowT");
            ParalyzerGlowT.collisionType = CollisionType2D.Solid;
            ParalyzerGlowT.additive = true;
            ParalyzerGlowB = new GameObj2D(calnoNor, "GroundEnemies\\spr_paralyzerGlowB");
            ParalyzerGlowB.collisionType = CollisionType2D.Solid;
            ParalyzerGlowB.additive = true;

            FireballShooterLObj = new GameObj2D(calnoNor, "GroundEnemies\\spr_fireballShooterL");
            FireballShooterLObj.collisionType = CollisionType2D.Solid;
            FireballShooterRObj = new GameObj2D(calnoNor, "GroundEnemies\\spr_fireballShooterR");
            FireballShooterRObj.collisionType = CollisionType2D.Solid;
            ParticleEmitter2D fireballParticles = new ParticleEmitter2D(calnoNor, "Particles\\spr_fireballParticle", 0, 0, 30, calnoNor.rn);
            fireballParticles.setSpeed(0.0f, 2.0f);
            fireballParticles.setScale(1.0f, 3.0f);
            fireballParticles.setDirection(80.0f, 100.0f);
            fireballParticles.setAcceleration(0.5f, 0.5f, 2.0f, false);
            fireballParticles.setClusterSize(4, 4);
            fireballParticles.setEmitterOffset(6, 6);
            fireballParticles.setEmitterSize(18, 18);
            fireballParticles.setFade(0, 0, 0.2f, 0.02f, true);
            fireballParticles.setFollowEmitter(true);
            fireballParticles.additive = true;
            fireballParticles.Update(Vector2.Zero);
            // The right-moving fireball's emitter copies the left one and only flips the direction
            // range, from 80–100 to 260–280.
            ParticleEmitter2D fireballParticlesR = new ParticleEmitter2D(calnoNor, fireballParticles);
            fireballParticlesR.setDirection(260.0f, 280.0f);
            fireballParticles.Update(Vector2.Zero);
            ParticleEmitter2D fireballSmokeParticles = new ParticleEmitter2D(calnoNor, "Particles\\spr_smokeParticle", 0, 0, 40, calnoNor.rn);
            fireballSmokeParticles.setSpeed(0, 0);
            fireballSmokeParticles.setAcceleration(0.5f, 0.5f, 2.0f, false);
            fireballSmokeParticles.setClusterSize(4, 7);
            fireballSmokeParticles.setScale(0.7f, 1.5f);
            fireballSmokeParticles.setEmitterOffset(12, 9);
            fireballSmokeParticles.setEmitterSize(18, 8);
            fireballSmokeParticles.setFade(0, 0, 0.03f, 0.03f, true);
            fireballSmokeParticles.Update(Vector2.Zero);
            ParticleEmitter2D fireballSmokeParticlesR = new ParticleEmitter2D(calnoNor, fireballSmokeParticles);
            fireballSmokeParticlesR.setEmitterOffset(0, 9);
            fireballSmokeParticlesR.Update(Vector2.Zero);
            // The fireball objects are built from the smoke emitter, with the flame emitter added
            // on top. Each gets the same queue of move calls, with signs mirrored between L and R.
            FireballLObj = new GameObj2D(calnoNor, fireballSmokeParticles);
            FireballLObj.addParticleEmitter(fireballParticles);
            FireballLObj.addMove(-5.0f, 0);
            FireballLObj.addMoveTo(-1150.0f, 0);
            FireballLObj.addMove(1150.0f, 0);
            FireballLObj.addMoveTo(0, 0);
            FireballLObj.colResult = -1;
            FireballLObj.collisionType = CollisionType2D.Solid;
            FireballRObj = new GameObj2D(calnoNor, fireballSmokeParticlesR);
            FireballRObj.addParticleEmitter(fireballParticlesR);
            FireballRObj.addMove(5.0f, 0);
            FireballRObj.addMoveTo(1150.0f, 0);
            FireballRObj.addMove(-1150.0f, 0);
            FireballRObj.addMoveTo(0, 0);
            FireballRObj.colResult = -1;
            FireballRObj.collisionType = CollisionType2D.Solid;

            diamondObj = new GameObj2D(calnoNor, "WorldElements\\spr_diamond");
            // When the diamond is destroyed, an 8-frame dust animation appears, shifted by (-16,
            // -16).
            diamondObj.objOnDestroy = new GameObj2D(calnoNor, "WorldElements\\ani_diamondDust", 8, 1, 1, 1);
            diamondObj.objOnDestroyOffset = new Vector2(-16, -16);
            diamondObj.collisionType = CollisionType2D.Solid;
            diamondObj.colResult = 10;
            diamondObj.layerdepth = 1.0f;
            diamondFXObj = new GameObj2D(calnoNor, "WorldElements\\spr_diamondFX");
            diamondFXObj.additive = true;
            diamondFXObj.collisionType = CollisionType2D.Solid;
            diamondSparkleFXObj = new GameObj2D(calnoNor, "WorldElements\\spr_diamondSparkleFX");
            diamondSparkleFXObj.collisionType = CollisionType2D.Solid;

            ParticleEmitter2D blowerParticles = new ParticleEmitter2D(calnoNor, "Particles\\spr_blowerParticle", 0, 0, 90, calnoNor.rn);
            blowerParticles.setDirection(-90.0f, -90.0f);
            blowerParticles.setEmitterOffset(-32, 0);
            blowerParticles.setEmitterSize(32, 32);
            blowerParticles.setSpeed(2.0f, 5.0f);
            blowerParticles.setFade(0.3f, 0.3f, 0, 0, false);
            blowerParticles.Update(Vector2.Zero);
            blowerLObj = new GameObj2D(calnoNor, "GroundEnemies\\spr_BlowerEmitterLeft");
            blowerLObj.collisionType = CollisionType2D.Solid;
            blowerRObj = new GameObj2D(calnoNor, "GroundEnemies\\spr_BlowerEmitterRight");
            blowerRObj.collisionType = CollisionType2D.Solid;
            // Both blower particle objects start from the same emitter. The right one then has its
            // first emitter turned to 90 degrees and offset 64 instead of -90 degrees and -32.
            blowerLParticles = new GameObj2D(calnoNor, blowerParticles);
            blowerLParticles.collisionType = CollisionType2D.Solid;
            blowerLParticles.additive = true;
            blowerRParticles = new GameObj2D(calnoNor, blowerParticles);
            blowerRParticles.collisionType = CollisionType2D.Solid;
            blowerRParticles.particleEmitter[0].setDirection(90.0f, 90.0f);
            blowerRParticles.particleEmitter[0].setEmitterOffset(64, 0);
            blowerRParticles.additive = true;
            fallBallEmitterObj = new GameObj2D(calnoNor, "GroundEnemies\\spr_fallball_emitter");
            fallBallEmitterObj.collisionType = CollisionType2D.Solid;
            fallBallLObj = new GameObj2D(calnoNor, "GroundEnemies\\ani_fallBall_L", 3, 1, 0, 1);
            fallBallLObj.colResult = -1;
            fallBallLObj.collisionType = CollisionType2D.Solid;
            fallBallRObj = new GameObj2D(calnoNor, "GroundEnemies\\ani_fallBall_R", 3, 1, 0, 1);
            fallBallRObj.colResult = -1;
            fallBallRObj.collisionType = CollisionType2D.Solid;
            exitParticles = new ParticleEmitter2D(game, "Particles\\spr_exitDoorSparkles", 0, 0, 20, calnoNor.rn);
            exitParticles.setAcceleration(0.8f, 0.8f, 0, false);
            exitParticles.setFade(0.05f, 0.05f, 0.03f, 0.03f, true);
            exitParticles.setClusterSize(2, 4);
            exitParticles.setSpeed(0.5f, 1.0f);
            exitParticles.setDelay(15, 15);
            // The exit sparkles are set to be reversed and not scattered, across a 48–88 emitter
            // area centred by the 32,32 offset.
            exitParticles.setEmitterSize(48, 48, 88, 88);
            exitParticles.setScattered(false);
            exitParticles.setEmitterOffset(32, 32);
            exitParticles.setReversed(true);
            exitParticles.additive = true;
            exitParticles.Update(Vector2.Zero);
            exitParticles1 = new ParticleEmitter2D(calnoNor, exitParticles);
            exitParticles1.setTexture(game, "Particles\\spr_blowerParticleBright");
            exitParticles1.Update(Vector2.Zero);
            exitParticles2 = new ParticleEmitter2D(game, "Particles\\spr_blowerParticle", 0, 0, 10, calnoNor.rn);
            exitParticles2.setAcceleration(0.8f, 0.8f, 0, false);
            exitParticles2.setFade(0.05f, 0.05f, 0.03f, 0.03f, true);
            exitParticles2.setDirection(0, 0);
            exitParticles2.setClusterSize(2, 4);
            exitParticles2.setSpeed(0.5f, 1.5f);
            exitParticles2.setDelay(15, 15);
            exitParticles2.setEmitterSize(32, 32);
            exitParticles2.setEmitterOffset(16, 0);
            exitParticles2.Update(Vector2.Zero);
            // exitParticles3 copies exitParticles2 and then adds a bright texture, trails, smaller
            // clusters, a random 20–40 delay and additive blending.
            exitParticles3 = new ParticleEmitter2D(calnoNor, exitParticles2);
            exitParticles3.setTexture(game, "Particles\\spr_blowerParticleBright");
            exitParticles3.setTrails(0.7f, 0.03f, 5, 0);
            exitParticles3.setClusterSize(1, 2);
            exitParticles3.setDelay(20, 40);
            exitParticles3.additive = true;
            exitParticles3.Update(Vector2.Zero);

            powerUpObj = new GameObj2D[5];
            powerUpObj[0] = new GameObj2D(calnoNor, "PowerUps\\spr_pu_multishot");
            powerUpObj[1] = new GameObj2D(calnoNor, "PowerUps\\spr_pu_drone");
            powerUpObj[2] = new GameObj2D(calnoNor, "PowerUps\\spr_pu_laser");
            powerUpObj[3] = new GameObj2D(calnoNor, "PowerUps\\spr_pu_bigboomer");
            powerUpObj[4] = new GameObj2D(calnoNor, "PowerUps\\spr_pu_shield");
            // Gives the slots colResult -100 for slot 0 down to -104 for slot 4, so each power-up
            // has a distinct value.
            for (int i = 0; i < 5; ++i)
            {
                powerUpObj[i].colResult = -100 - i;
                powerUpObj[i].collisionType = CollisionType2D.Solid;
            }
            // The safety net is set to CollisionAffects.NoGravity and colResult -5; unlike the
            // other templates, it sets no collisionType here.
            safetyNetObj = new GameObj2D(game, "WorldElements\\spr_safetyNet");
            safetyNetObj.colResult = -5;
            safetyNetObj.collisionAffects = CollisionAffects.NoGravity;
        }

        #region Platform Element Functions

        /// <summary>
        /// Shifts the column by 5 and negates the row before the base placement, so a larger y is
        /// higher up. highestPlatformElement keeps the smallest -y * gridSize.Y seen; for example,
        /// with gridSize.Y 32, y = 3 records -96 if nothing is higher yet.
        /// </summary>
        public override sealed void PlatEl(PlatformerWorldElement pwe, int x, int y)
        {
            base.PlatEl(pwe, x + 5, -y);
            if (-y * gridSize.Y < highestPlatformElement)
                highestPlatformElement = -y * gridSize.Y;
        }


        /// <summary>
        /// Places a new element made from the last object created (obj[objs - 1]), so an object
        /// must have been added before this is called.
        /// </summary>
        protected void PlatEl(int x, int y, int armadaNumTrigger, int armadaKillsTrigger = 0)
        {
            PlatEl(new PlatformerWorldElement(calnoNor, obj[objs - 1]), x, y, armadaNumTrigger, armadaKillsTrigger);
        }
        
        /// <summary>
        /// Appends pwe to el at (x + 5, -y) * gridSize and records its start position. Kill values
        /// 1 to 99 are treated as a percentage of the armada's ship count; any other value is
        /// divided by 100 and truncated. Example: 50 with 20 ships gives 10 ships left; 200 gives
        /// 2; 0 gives 0. The armada index is read only in the percentage case. Unless the level is
        /// a boss level, the element starts hidden.
        /// </summary>
        protected void PlatEl(PlatformerWorldElement pwe, int x, int y, int armadaNumTrigger, int armadaKillsTrigger)
        {
            float per = (float)armadaKillsTrigger * 0.01f;
            int num = (int)per;
            if (per < 1.0f && per > 0)
                num = (int)((float)enemyArmada[armadaNumTrigger].enemyShip.Count() * per);
            el[els++] = pwe;
            // The position is set here directly, so callers that adjust pos, such as FallBallR,
            // must do so after this call.
            el[els - 1].pos = new Vector2(x + 5, -y) * gridSize;
            el[els - 1].startpos = el[els - 1].pos;
            if (-y * gridSize.Y < highestPlatformElement)
                highestPlatformElement = -y * gridSize.Y;
            el[els - 1].armadaNumTrigger = armadaNumTrigger;
            el[els - 1].shipsLeftTrigger = num;
            if (!bosslevel)
                el[els - 1].Hide();
        }

        /// <summary>
        /// loc holds x,y pairs. An odd-length array reads past its end on the last pair.
        /// </summary>
        protected void PlatEl(int[] loc, int armadaNumTrigger, int armadaKillsTrigger)
        {
            for (int i = 0; i < loc.Length; i += 2)
                PlatEl(loc[i], loc[i + 1], armadaNumTrigger, armadaKillsTrigger);
        }

        /// <summary>
        /// loc holds x,y pairs, read as in the overload above.
        /// </summary>
        protected void PlatEl(PlatformerWorldElement pwe, int[] loc, int armadaNumTrigger, int armadaKillsTrigger)
        {
            // pwe takes the first location; each further one gets a new element of pwe's object.
            for (int i = 0; i < loc.Length; i += 2)
                PlatEl(i == 0 ? pwe : new PlatformerWorldElement(calnoNor, pwe.gameObj2D), loc[i], loc[i + 1], armadaNumTrigger, armadaKillsTrigger);
        }

        /// <summary>
        /// loc holds x,y,kills triples, so each placement can have its own kill trigger for the
        /// same armada.
        /// </summary>
        protected void PlatEl(int[] loc, int armadaNumTrigger)
        {
            for (int i = 0; i < loc.Length; i += 3)
                PlatEl(loc[i], loc[i + 1], armadaNumTrigger, loc[i + 2]);
        }

        /// <summary>
        /// The spikes and their box go into the same cell, spikes first, so the two elements sit
        /// next to each other in el.
        /// </summary>
        protected void PlatSpikes(int x, int y)
        {
            PlatEl(new Spikes(calnoNor, spikeObj), x, y);
            PlatEl(new PlatformerWorldElement(calnoNor, spikeboxObj), x, y);
        }

        protected void PlatSpikes(int x, int y, int armadaNumTrigger, int armadaKillsTrigger = 0)
        {
            PlatEl(new Spikes(calnoNor, spikeObj), x, y, armadaNumTrigger, armadaKillsTrigger);
            PlatEl(new PlatformerWorldElement(calnoNor, spikeboxObj), x, y, armadaNumTrigger, armadaKillsTrigger);
        }

        /// <summary>
        /// Lays a horizontal beam w cells wide, with end caps at x and x + w + 1. For x = 2 and w =
        /// 3: caps at 2 and 6, beam cells 3 to 5, glows at 3 and 5. With w = 0 the caps touch and
        /// no beam cells are placed.
        /// </summary>
        protected void PlatParalyzer(int x, int y, int w)
        {
            PlatEl(new PlatformerWorldElement(calnoNor, ParalyzerObj_L), x, y);
            PlatEl(new PlatformerWorldElement(calnoNor, ParalyzerObj_R), x + w + 1, y);
            for (int i = x + 1; i < x + w + 1; i++)
            {
                PlatEl(new Paralyzer(calnoNor, ParalyzerObj), i, y);
                // The pulsing effect is appended directly, without PlatEl. It is therefore not
                // given a grid position, trigger fields or the Hide call there; setMasterTo ties
                // it to the beam cell just added at els - 2.
                el[els++] = new PulsingFX(calnoNor, ParalyzerFXObj, Vector2.Zero, calnoNor.rn, 0.05f);
                el[els - 1].setMasterTo(el[els - 2], Vector2.Zero);
            }
            PlatEl(new ParalyzerGlow(calnoNor, ParalyzerGlowL), x + 1, y);
            PlatEl(new ParalyzerGlow(calnoNor, ParalyzerGlowR), x + w, y);
        }

        /// <summary>
        /// Same layout as the untriggered version, with every part linked to the armada trigger
        /// through PlatEl. The pulsing effects are still appended directly.
        /// </summary>
        protected void PlatParalyzer(int x, int y, int w, int armadaNumTrigger, int armadaKillsTrigger = 0)
        {
            PlatEl(new PlatformerWorldElement(calnoNor, ParalyzerObj_L), x, y, armadaNumTrigger, armadaKillsTrigger);
            PlatEl(new PlatformerWorldElement(calnoNor, ParalyzerObj_R), x + w + 1, y, armadaNumTrigger, armadaKillsTrigger);
            for (int i = x + 1; i < x + w + 1; i++)
            {
                PlatEl(new Paralyzer(calnoNor, ParalyzerObj), i, y, armadaNumTrigger, armadaKillsTrigger);
                el[els++] = new PulsingFX(calnoNor, ParalyzerFXObj, Vector2.Zero, calnoNor.rn, 0.05f);
                el[els - 1].setMasterTo(el[els - 2], Vector2.Zero);
            }
            PlatEl(new ParalyzerGlow(calnoNor, ParalyzerGlowL), x + 1, y, armadaNumTrigger, armadaKillsTrigger);
            PlatEl(new ParalyzerGlow(calnoNor, ParalyzerGlowR), x + w, y, armadaNumTrigger, armadaKillsTrigger);
        }

        /// <summary>
        /// Vertical version: bottom cap at y, beam cells y + 1 to y + h, and the top cap at y + h +
        /// 2. For y = 0 and h = 2: bottom 0, beams 1 and 2, top 4, glows at 1 and 2.
        /// </summary>
        protected void VPlatParalyzer(int x, int y, int h)
        {
            PlatEl(new PlatformerWorldElement(calnoNor, ParalyzerObj_B), x, y);
            PlatEl(new PlatformerWorldElement(calnoNor, ParalyzerObj_T), x, y + h + 2);
            for (int i = y + 1; i < y + h + 1; i++)
            {
                PlatEl(new Paralyzer(calnoNor, ParalyzerObjV), x, i);
                // Appended directly as in the horizontal version, here with the vertical FX
                // template, and slaved to the beam cell at els - 2.
                el[els++] = new PulsingFX(calnoNor, ParalyzerFXObjV, Vector2.Zero, calnoNor.rn, 0.05f);
                el[els - 1].setMasterTo(el[els - 2], Vector2.Zero);
            }
            PlatEl(new ParalyzerGlow(calnoNor, ParalyzerGlowB), x, y + 1);
            PlatEl(new ParalyzerGlow(calnoNor, ParalyzerGlowT), x, y + h);
        }

        /// <summary>
        /// Triggered form of the vertical beam, with the same cell layout as the untriggered one.
        /// </summary>
        protected void VPlatParalyzer(int x, int y, int h, int armadaNumTrigger, int armadaKillsTrigger = 0)
        {
            PlatEl(new PlatformerWorldElement(calnoNor, ParalyzerObj_B), x, y, armadaNumTrigger, armadaKillsTrigger);
            PlatEl(new PlatformerWorldElement(calnoNor, ParalyzerObj_T), x, y + h + 2, armadaNumTrigger, armadaKillsTrigger);
            for (int i = y + 1; i < y + h + 1; i++)
            {
                PlatEl(new Paralyzer(calnoNor, ParalyzerObjV), x, i, armadaNumTrigger, armadaKillsTrigger);
                el[els++] = new PulsingFX(calnoNor, ParalyzerFXObjV, Vector2.Zero, calnoNor.rn, 0.05f);
                el[els - 1].setMasterTo(el[els - 2], Vector2.Zero);
            }
            PlatEl(new ParalyzerGlow(calnoNor, ParalyzerGlowB), x, y + 1, armadaNumTrigger, armadaKillsTrigger);
            PlatEl(new ParalyzerGlow(calnoNor, ParalyzerGlowT), x, y + h, armadaNumTrigger, armadaKillsTrigger);
        }

        /// <summary>
        /// Grid column -5 becomes column 0 after the +5 shift, so the shooter sits on the left edge
        /// one row above its fireball, which starts at column 0.
        /// </summary>
        protected void FireballShooterR(int y, int armadaNumTrigger, int ArmadaKillsTrigger = 0)
        {
            PlatEl(new PlatformerWorldElement(calnoNor, FireballShooterRObj), -5, y + 1, armadaNumTrigger, ArmadaKillsTrigger);
            PlatEl(new PlatformerWorldElement(calnoNor, FireballRObj), 0, y, armadaNumTrigger, ArmadaKillsTrigger);
        }

        /// <summary>
        /// The mirrored shooter at grid column 30, with its fireball one column to its left at 29.
        /// </summary>
        protected void FireballShooterL(int y, int armadaNumTrigger, int ArmadaKillsTrigger = 0)
        {
            PlatEl(new PlatformerWorldElement(calnoNor, FireballShooterLObj), 30, y + 1, armadaNumTrigger, ArmadaKillsTrigger);
            PlatEl(new PlatformerWorldElement(calnoNor, FireballLObj), 29, y, armadaNumTrigger, ArmadaKillsTrigger);
        }

        /// <summary>
        /// When player[0].diff is 0 or 3, the inherited plain PlatEl(x, y) is used instead and
        /// nothing vanishes. Otherwise a VanishingPlatform is built from the last object and drawn
        /// at half opacity.
        /// </summary>
        protected void VanishingPlat(int x, int y)
        {
            if (calnoNor.player[0].diff == 0 || calnoNor.player[0].diff == 3)
            {
                PlatEl(x, y);
                return;
            }
            PlatEl(new VanishingPlatform(calnoNor, obj[objs - 1]), x, y);
            el[els - 1].color = Color.White * 0.5f;
        }

        /// <summary>
        /// Same difficulty rule as above, with the element linked to the armada trigger.
        /// </summary>
        protected void VanishingPlat(int x, int y, int armadaNumTrigger, int armadaKillsTrigger = 0)
        {
            if (calnoNor.player[0].diff == 0 || calnoNor.player[0].diff == 3)
            {
                PlatEl(x, y, armadaNumTrigger, armadaKillsTrigger);
                return;
            }
            PlatEl(new VanishingPlatform(calnoNor, obj[objs - 1]), x, y, armadaNumTrigger, armadaKillsTrigger);
            el[els - 1].color = Color.White * 0.5f;
        }

        /// <summary>
        /// Same as above, but passes delay to the VanishingPlatform constructor; the plain fallback
        /// ignores delay.
        /// </summary>
        protected void VanishingPlat(int x, int y, int armadaNumTrigger, int armadaKillsTrigger, int delay)
        {
            if (calnoNor.player[0].diff == 0 || calnoNor.player[0].diff == 3)
            {
                PlatEl(x, y, armadaNumTrigger, armadaKillsTrigger);
                return;
            }
            PlatEl(new VanishingPlatform(calnoNor, obj[objs - 1], delay), x, y, armadaNumTrigger, armadaKillsTrigger);
            el[els - 1].color = Color.White * 0.5f;
        }

        /// <summary>
        /// Sets conveyor to 2 on a platform made from the last object; BlowerPlatL uses -2 for the
        /// other direction.
        /// </summary>
        protected void BlowerPlatR(int x, int y, int armadaNumTrigger, int armadaKillsTrigger)
        {
            PlatEl(new PlatformerWorldElement(calnoNor, obj[objs - 1]), x, y, armadaNumTrigger, armadaKillsTrigger);
            el[els - 1].conveyor = 2;
        }

        protected void BlowerPlatL(int x, int y, int armadaNumTrigger, int armadaKillsTrigger = 0)
        {
            PlatEl(new PlatformerWorldElement(calnoNor, obj[objs - 1]), x, y, armadaNumTrigger, armadaKillsTrigger);
            el[els - 1].conveyor = -2;
        }

        /// <summary>
        /// After the platform, the blower housing and its particle object are placed two columns
        /// left and one row up. The last element is the particle object, so setLife adjusts its
        /// first emitter. The lifetime uses integer division, (width + 1) * 32 / 5: width 4 gives
        /// 32 and width 2 gives 19.
        /// </summary>
        protected void BlowerPlatRWithEmitter(int x, int y, int width, int armadaNumTrigger, int armadaKillsTrigger = 0)
        {
            PlatEl(new PlatformerWorldElement(calnoNor, obj[objs - 1]), x, y, armadaNumTrigger, armadaKillsTrigger);
            el[els - 1].conveyor = 2;
            PlatEl(new PlatformerWorldElement(calnoNor, blowerRObj), x - 2, y + 1, armadaNumTrigger, armadaKillsTrigger);
            PlatEl(new PlatformerWorldElement(calnoNor, blowerRParticles), x - 2, y + 1, armadaNumTrigger, armadaKillsTrigger);
            el[els - 1].particleEmitter[0].setLife((width + 1) * 32 / 5, (width + 1) * 32 / 5);
        }

        /// <summary>
        /// Mirror of the right version: the housing and particles go at x + width, one row up, with
        /// the same lifetime formula.
        /// </summary>
        protected void BlowerPlatLWithEmitter(int x, int y, int width, int armadaNumTrigger, int armadaKillsTrigger = 0)
        {
            PlatEl(new PlatformerWorldElement(calnoNor, obj[objs - 1]), x, y, armadaNumTrigger, armadaKillsTrigger);
            el[els - 1].conveyor = -2;
            PlatEl(new PlatformerWorldElement(calnoNor, blowerLObj), x + width, y + 1, armadaNumTrigger, armadaKillsTrigger);
            PlatEl(new PlatformerWorldElement(calnoNor, blowerLParticles), x + width, y + 1, armadaNumTrigger, armadaKillsTrigger);
            el[els - 1].particleEmitter[0].setLife((width + 1) * 32 / 5, (width + 1) * 32 / 5);
        }

        /// <summary>
        /// The emitter base and the ball share a cell. The ball is then moved 8 pixels right and
        /// down, which only works because PlatEl has already set its position. The ball gets 3 here
        /// and -3 in FallBallL.
        /// </summary>
        protected void FallBallR(int x, int y, int armadaNumTrigger, int armadaKillsTrigger = 0)
        {
            PlatEl(new PlatformerWorldElement(calnoNor, fallBallEmitterObj), x, y, armadaNumTrigger, armadaKillsTrigger);
            PlatEl(new FallBall(calnoNor, fallBallRObj, 3), x, y, armadaNumTrigger, armadaKillsTrigger);
            el[els - 1].pos += new Vector2(8, 8);
        }

        protected void FallBallL(int x, int y, int armadaNumTrigger, int armadaKillsTrigger = 0)
        {
            PlatEl(new PlatformerWorldElement(calnoNor, fallBallEmitterObj), x, y, armadaNumTrigger, armadaKillsTrigger);
            PlatEl(new FallBall(calnoNor, fallBallLObj, -3), x, y, armadaNumTrigger, armadaKillsTrigger);
            el[els - 1].pos += new Vector2(8, 8);
        }

        /// <summary>
        /// The FX element is appended directly and tied to the diamond at els - 2 with a (-48, -48)
        /// offset. totalDiamonds counts every diamond placed, whether or not it is triggered.
        /// </summary>
        protected void Diamond(int x, int y, int armadaNumTrigger, int armadaKillsTrigger)
        {
            PlatEl(new PlatformerWorldElement(calnoNor, diamondObj), x, y, armadaNumTrigger, armadaKillsTrigger);
            el[els++] = new DiamondFX(calnoNor, diamondFXObj, diamondSparkleFXObj, Vector2.Zero, calnoNor.rn);
            el[els - 1].setMasterTo(el[els - 2], new Vector2(-48f, -48f));
            totalDiamonds++;
        }

        /// <summary>
        /// Sets the cursor to (x, y) before drawing the row, so this overload starts a new pattern.
        /// </summary>
        protected void DiamondString(string str, int x, int y, int armadaNumTrigger, int armadaKillsTrigger = 0)
        {
            diamondx = x;
            diamondy = y;
            DiamondString(str, armadaNumTrigger, armadaKillsTrigger);
        }

        /// <summary>
        /// Each lowercase "d" places a diamond at column diamondx + i on the current row; any other
        /// character leaves a gap. For "d.d" at (3, 10), diamonds go at columns 3 and 5, and then
        /// the row becomes 9.
        /// </summary>
        protected void DiamondString(string str, int armadaNumTrigger = 0, int armadaKillsTrigger = 0)
        {
            for (int i = 0; i < str.Length; i++)
            {
                if (str.Substring(i, 1) == "d")
                {
                    Diamond(i + diamondx, diamondy, armadaNumTrigger, armadaKillsTrigger);
                }
            }
            diamondy--;
        }

        /// <summary>
        /// The enum's integer value is used as the index, so only values 0 to 4 have a template.
        /// </summary>
        protected void PlatPowerUp(PowerUp powerUp, int x, int y, int armadaNumTrigger = 0, int armadaKillsTrigger = 0)
        {
            int puNum = (int)powerUp;
            PlatEl(new PlatformerWorldElement(calnoNor, powerUpObj[puNum]), x, y, armadaNumTrigger, armadaKillsTrigger);
        }

        /// <summary>
        /// The label object is created before PlatEl(x, y) is called.
        /// </summary>
        protected void PlatLabelEl(int x, int y, SpriteFont labelFont, TextJustify textJustify, string label)
        {
            LabelObj(labelFont, textJustify, label);
            PlatEl(x, y);
        }

        /// <summary>
        /// Nothing is placed when diff is 2 or 5. With easyOnly set, the net is placed only for
        /// diff 0 or 3. Column -5 puts it at the left edge after the +5 shift.
        /// </summary>
        protected void PlatSafetyNet(int y, bool easyOnly = false)
        {
            if (calnoNor.player[0].diff == 2 || calnoNor.player[0].diff == 5)
                return;
            if (easyOnly && calnoNor.player[0].diff != 0 && calnoNor.player[0].diff != 3)
                return;
            PlatEl(new PlatSafetyNet(calnoNor, safetyNetObj, easyOnly), -5, y);
        }
        #endregion

        /// <summary>
        /// Adds a new exit door object with the caller's colResult and the four shared exit
        /// emitters, and places it without a trigger. It then adds a label one column right and one
        /// row up.
        /// </summary>
        public void addPortal(int x, int y, string label, int colResult)
        {
            // Obj appends the door to obj, so obj[objs - 1] in the following lines is the door.
            Obj("WorldElements\\ani_exitDoor", 4, 1, 0, 10);
            obj[objs - 1].collisionType = CollisionType2D.Solid;
            obj[objs - 1].colResult = colResult;
            obj[objs - 1].addParticleEmitter(exitParticles);
            obj[objs - 1].addParticleEmitter(exitParticles1);
            obj[objs - 1].addParticleEmitter(exitParticles2);
            obj[objs - 1].addParticleEmitter(exitParticles3);
            PlatEl(x, y);
            LabelObj(calnoNor.gameFont[0], TextJustify.Center, label);
            PlatEl(x + 1, y + 1);
        }

        /// <summary>
        /// Triggered exit door with the fixed colResult -2. No label is added, and the door stays
        /// hidden until its trigger unless the level is a boss level.
        /// </summary>
        public void addPortal(int x, int y, int armadaNumTrigger, int armadaKillsTrigger = 0)
        {
            Obj("WorldElements\\ani_exitDoor", 4, 1, 0, 10);
            obj[objs - 1].collisionType = CollisionType2D.Solid;
            obj[objs - 1].colResult = -2;
            obj[objs - 1].addParticleEmitter(exitParticles);
            obj[objs - 1].addParticleEmitter(exitParticles1);
            obj[objs - 1].addParticleEmitter(exitParticles2);
            obj[objs - 1].addParticleEmitter(exitParticles3);
            PlatEl(x, y, armadaNumTrigger, armadaKillsTrigger);
        }
    }
}
