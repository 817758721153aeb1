/*
 * Builds and runs one formation of enemy ships that trails the camera and drops bombs. The
 * constructor prepares shared ship templates, their destruction effects and a fixed pool of bombs.
 * Each processArmadaString call then turns one text row into ships placed on a grid relative to
 * the armada. After Show places the armada beside the camera, each Update advances the ships,
 * prunes disabled ones, eases the armada toward its camera-relative target and steps the bombs.
 * Once no ships remain and waitforbosstodie is false, the armada hides itself and sets destroyed,
 * and Draw renders bombs and ships only while visible.
 */
namespace DalneLor
{
    using Microsoft.Xna.Framework;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using BelvoMex;
    using BelvoMex.Game2D;
    using BelvoMex.Game2D.Particles;

    public class EnemyArmada : XDrawableGameComponent
    {
        public bool isSlamming;
        public bool isReturning;
        /// <summary>
        /// When true, an empty ship list does not end the armada in Update.
        /// </summary>
        public bool waitforbosstodie;
        /// <summary>
        /// Target offset of the armada from the camera; Update eases pos so that pos minus cam
        /// approaches this value.
        /// </summary>
        public Vector2 screenPos;
        /// <summary>
        /// Armada position in world space; ship positions are relative to it, both for bomb
        /// placement and when ships are drawn.
        /// </summary>
        public Vector2 pos;
        /// <summary>
        /// Live ships; UpdateShips removes entries whose Enabled is false, and an empty list ends
        /// the armada unless waitforbosstodie is set.
        /// </summary>
        public List<EnemyShip> enemyShip;
        public bool destroyed;
        /// <summary>
        /// Number of DropNextBomb calls to wait between drop attempts, set by setBombSpeeds and
        /// forced to 200 once fewer than four ships remain.
        /// </summary>
        public int bombDelay;
        public int bombDelayCount;
        public int minBombSpeed;
        public int maxBombSpeed;
        /// <summary>
        /// Row counter for processArmadaString: each call places its ships on row shipy and then
        /// increments it.
        /// </summary>
        protected float shipy;
        /// <summary>
        /// Ship templates handed to every ship built from the same armada-string character; the
        /// armored ones lead to a further object through objOnDestroy.
        /// </summary>
        protected GameObj2D obj_ship_Patroller;
        protected GameObj2D obj_ship_ZigZag;
        protected GameObj2D obj_ship_Swooper;
        protected GameObj2D obj_ship_Dropper;
        protected GameObj2D obj_ship_Homer;
        protected GameObj2D obj_ship_Patroller_armor;
        protected GameObj2D obj_ship_Swooper_armor;
        protected GameObj2D obj_ship_Dropper_armor;
        protected GameObj2D obj_boss;
        protected GameObj2D obj_boss0;
        protected GameObj2D obj_boss1;
        protected GameObj2D obj_boss2;
        protected GameObj2D obj_boss3;
        /// <summary>
        /// Width and height of one ship grid cell, used to turn a string column and row into a ship
        /// offset.
        /// </summary>
        protected float gsx;
        protected float gsy;
        /// <summary>
        /// Difficulty level: setBombSpeeds handles 0 to 5, and every ship receives it unchanged.
        /// </summary>
        protected int diff;
        public int tipNum;
        public GameObj2D bombObj;
        public int maxbombs;
        /// <summary>
        /// Pool slot the next dropped bomb uses; wraps to 0 after maxbombs - 1.
        /// </summary>
        public int nextbomb;
        public Bomb[] bomb;
        public int pushDelay;
        public int pushDelayCounter;
        public int spawnHeight;
        private Random rn;

        /// <summary>
        /// Requires calnoNor.player[0] to exist, since the health setup below reads its diff; x and
        /// y are grid coordinates of the target screen offset.
        /// </summary>
        public EnemyArmada(CalnoNorGame game, int x, int y, int spawnHeight, Vector2 cam, Vector2 gridSize, Vector2 shipGridSize, int diff, Random rn, int tipNum) : base(game)
        {
            base.Visible = false;
            this.destroyed = false;
            // Stored negated and in pixels: spawnHeight 2 with a grid height of 32 gives -(20 *
            // 32) = -640.
            this.spawnHeight = -((spawnHeight + 18) * (int)gridSize.Y);
            // Vector2 multiplication is per component, so x 1, y 2 with ship cells of 64 by 48 and
            // a grid width of 32 give (64, 96) + (160, 0) = (224, 96).
            this.screenPos = new Vector2((float)x, (float)y) * shipGridSize + new Vector2(5f * gridSize.X, 0f);
            this.enemyShip = new List<EnemyShip>();
            this.rn = rn;
            this.diff = diff;
            this.tipNum = tipNum;
            // Must come after this.diff is assigned, because setBombSpeeds switches on it; base
            // values are 50 calls between drops and speeds 2 to 6.
            this.setBombSpeeds(50, 2, 6);
            this.bombDelayCount = 0;
            this.shipy = 0f;
            this.gsx = shipGridSize.X;
            this.gsy = shipGridSize.Y;
            this.pushDelay = 60;
            // Five effect emitters are configured here and then attached to the destruction
            // objects below, with the same emitter variables passed to several templates.
            ParticleEmitter2D m = new ParticleEmitter2D(this.calnoNor, "Particles\\spr_explosion_orange", 5, 6, 6, rn);
            m.setScale(0.5f, 1.5f);
            m.setClusterSize(6, 6);
            m.setSpeed(8f, 12f);
            m.setFade(0.05f, 0.05f, 0.001f, 0.001f, true);
            m.setLife(80, 80);
            m.additive = true;
            m.setGravity(10f, 0.2f);
            m.setDirection(-120f, 120f);
            m.setTrails(0.5f, 0.03f, 10, 0);
            m.setScattered(true);
            m.Update(Vector2.Zero);
            ParticleEmitter2D particle = new ParticleEmitter2D(this.calnoNor, "Particles\\spr_fireballParticle", 4, 4, 4, rn);
            particle.setScale(3f, 5f);
            particle.setClusterSize(4, 4);
            particle.setSpeed(0.1f, 0.5f);
            particle.setFade(0.03f, 0.03f, 0.02f, 0.02f, true);
            particle.setEmitterSize(8, 8);
            particle.setEmitterOffset(16, 16);
            particle.additive = true;
            particle.Update(Vector2.Zero);
            ParticleEmitter2D particle2 = new ParticleEmitter2D(this.calnoNor, "Particles\\spr_smokeParticle", 0, 6, 6, rn);
            particle2.setScale(3f, 5f);
            particle2.setEmitterSize(8, 8);
            particle2.setSpeed(0.25f, 1.5f);
            particle2.setFade(0.5f, 0.5f, 0.005f, 0.01f, true);
            particle2.setEmitterOffset(16, 16);
            particle2.setDirection(-100f, 100f);
            particle2.Update(Vector2.Zero);
            ParticleEmitter2D particle3 = new ParticleEmitter2D(this.calnoNor, "Particles\\spr_explosion_green", 3, 4, 3, rn);
            particle3.additive = true;
            particle3.setClusterSize(2, 2);
            particle3.setSpeed(2f, 4f);
            particle3.setFade(0.05f, 0.05f, 0.01f, 0.01f, true);
            particle3.setLife(80, 80);
            particle3.setEmitterSize(16, 16);
            particle3.setGravity(20f, 0.2f);
            particle3.setDirection(-100f, 100f);
            particle3.setTrails(0.5f, 0.03f, 10, 0);
            particle3.Update(Vector2.Zero);
            // emitter5 is constructed from particle3 and then retextured blue; particle5 is
            // constructed from emitter5 with a narrower direction, larger scale, no gravity and
            // higher speed.
            ParticleEmitter2D emitter5 = new ParticleEmitter2D(this.calnoNor, particle3);
            emitter5.setTexture(this.calnoNor, "Particles\\spr_explosion_blue");
            emitter5.Update(Vector2.Zero);
            ParticleEmitter2D particle5 = new ParticleEmitter2D(this.calnoNor, emitter5);
            particle5.setDirection(-75f, 75f);
            particle5.setScale(1.5f, 2f);
            particle5.setGravity(0f, 0f);
            particle5.setSpeed(6f, 10f);
            particle5.Update(Vector2.Zero);
            this.obj_ship_Patroller = new GameObj2D(this.calnoNor, "Ships\\ani_ship_patroller", 8, 1, 0, 5);
            this.obj_ship_Patroller.addTexture(this.calnoNor, "Ships\\ani_ship_patroller_hit");
            this.obj_ship_Patroller.randomstartframe = true;
            this.obj_ship_Patroller.objOnDestroy = new GameObj2D(this.calnoNor, particle3);
            this.obj_ship_Patroller.objOnDestroy.addParticleEmitter(m);
            this.obj_ship_Patroller.objOnDestroy.addParticleEmitter(particle2);
            this.obj_ship_Patroller.objOnDestroy.addParticleEmitter(particle);
            this.obj_ship_ZigZag = new GameObj2D(this.calnoNor, "Ships\\ani_ship_zigzag", 17, 1, 0, 3);
            this.obj_ship_ZigZag.addTexture(this.calnoNor, "Ships\\ani_ship_zigzag_hit");
            this.obj_ship_ZigZag.objOnDestroy = new GameObj2D(this.calnoNor, m);
            this.obj_ship_ZigZag.objOnDestroy.addParticleEmitter(emitter5);
            this.obj_ship_ZigZag.objOnDestroy.addParticleEmitter(particle2);
            this.obj_ship_ZigZag.objOnDestroy.addParticleEmitter(particle);
            this.obj_ship_Swooper = new GameObj2D(this.calnoNor, "Ships\\ani_ship_swooper", 8, 1, 0, 5);
            this.obj_ship_Swooper.addTexture(this.calnoNor, "Ships\\ani_ship_patroller_hit");
            this.obj_ship_Swooper.randomstartframe = true;
            this.obj_ship_Swooper.objOnDestroy = new GameObj2D(this.calnoNor, m);
            this.obj_ship_Swooper.objOnDestroy.addParticleEmitter(emitter5);
            this.obj_ship_Swooper.objOnDestroy.addParticleEmitter(particle2);
            this.obj_ship_Swooper.objOnDestroy.addParticleEmitter(particle);
            this.obj_ship_Dropper = new GameObj2D(this.calnoNor, "Ships\\ani_ship_dropper", 8, 1, 0, 5);
            this.obj_ship_Dropper.addTexture(this.calnoNor, "Ships\\ani_ship_patroller_hit");
            this.obj_ship_Dropper.randomstartframe = true;
            this.obj_ship_Dropper.objOnDestroy = new GameObj2D(this.calnoNor, particle3);
            this.obj_ship_Dropper.objOnDestroy.addParticleEmitter(m);
            this.obj_ship_Dropper.objOnDestroy.addParticleEmitter(particle2);
            this.obj_ship_Dropper.objOnDestroy.addParticleEmitter(particle);
            this.obj_ship_Homer = new GameObj2D(this.calnoNor, "Ships\\ani_ship_homer", 17, 1, 0, 1);
            this.obj_ship_Homer.addTexture(this.calnoNor, "Ships\\ani_ship_zigzag_hit");
            this.obj_ship_Homer.randomstartframe = true;
            this.obj_ship_Homer.objOnDestroy = new GameObj2D(this.calnoNor, particle3);
            this.obj_ship_Homer.objOnDestroy.addParticleEmitter(m);
            this.obj_ship_Homer.objOnDestroy.addParticleEmitter(particle2);
            this.obj_ship_Homer.objOnDestroy.addParticleEmitter(particle);
            this.obj_ship_Patroller_armor = new GameObj2D(this.calnoNor, "Ships\\ani_ship_patroller_armor", 8, 1, 0, 5);
            this.obj_ship_Patroller_armor.addTexture(this.calnoNor, "Ships\\ani_ship_patroller_hit");
            this.obj_ship_Patroller_armor.randomstartframe = true;
            // The armored patroller's objOnDestroy is a new object with the patroller textures and
            // particle5, whose own objOnDestroy holds the explosion emitters, nesting two levels
            // deep.
            this.obj_ship_Patroller_armor.objOnDestroy = new GameObj2D(this.calnoNor, "Ships\\ani_ship_patroller", 8, 1, 0, 5);
            this.obj_ship_Patroller_armor.objOnDestroy.addTexture(this.calnoNor, "Ships\\ani_ship_patroller_hit");
            this.obj_ship_Patroller_armor.objOnDestroy.addParticleEmitter(particle5);
            this.obj_ship_Patroller_armor.objOnDestroy.objOnDestroy = new GameObj2D(this.calnoNor, particle3);
            this.obj_ship_Patroller_armor.objOnDestroy.objOnDestroy.addParticleEmitter(m);
            this.obj_ship_Patroller_armor.objOnDestroy.objOnDestroy.addParticleEmitter(particle2);
            this.obj_ship_Patroller_armor.objOnDestroy.objOnDestroy.addParticleEmitter(particle);
            // The armored swooper and dropper likewise turn into their plain ships when destroyed.
            this.obj_ship_Swooper_armor = new GameObj2D(this.calnoNor, "Ships\\ani_ship_swooper_armor", 8, 1, 0, 5);
            this.obj_ship_Swooper_armor.addTexture(this.calnoNor, "Ships\\ani_ship_patroller_hit");
            this.obj_ship_Swooper_armor.randomstartframe = true;
            this.obj_ship_Swooper_armor.objOnDestroy = this.obj_ship_Swooper;
            this.obj_ship_Dropper_armor = new GameObj2D(this.calnoNor, "Ships\\ani_ship_dropper_armor", 8, 1, 0, 5);
            this.obj_ship_Dropper_armor.addTexture(this.calnoNor, "Ships\\ani_ship_patroller_hit");
            this.obj_ship_Dropper_armor.randomstartframe = true;
            this.obj_ship_Dropper_armor.objOnDestroy = this.obj_ship_Dropper;
            // The five boss bodies share one layout: 200 health, the same explosion emitters, and
            // bodies 0 to 3 all use the bossbody0 hit texture.
            this.obj_boss = new GameObj2D(this.calnoNor, "Ships\\ani_bossbody", 8, 1, 0, 5);
            this.obj_boss.addTexture(this.calnoNor, "Ships\\ani_bossbody_hit");
            this.obj_boss.randomstartframe = true;
            this.obj_boss.defaultHealth = 200f;
            this.obj_boss.objOnDestroy = new GameObj2D(this.calnoNor, particle3);
            this.obj_boss.objOnDestroy.addParticleEmitter(m);
            this.obj_boss.objOnDestroy.addParticleEmitter(particle2);
            this.obj_boss.objOnDestroy.addParticleEmitter(particle);
            this.obj_boss1 = new GameObj2D(this.calnoNor, "Ships\\ani_bossbody1", 8, 1, 0, 5);
            this.obj_boss1.addTexture(this.calnoNor, "Ships\\ani_bossbody0_hit");
            this.obj_boss1.randomstartframe = true;
            this.obj_boss1.defaultHealth = 200f;
            this.obj_boss1.objOnDestroy = new GameObj2D(this.calnoNor, particle3);
            this.obj_boss1.objOnDestroy.addParticleEmitter(m);
            this.obj_boss1.objOnDestroy.addParticleEmitter(particle2);
            this.obj_boss1.objOnDestroy.addParticleEmitter(particle);
            this.obj_boss0 = new GameObj2D(this.calnoNor, "Ships\\ani_bossbody0", 8, 1, 0, 5);
            this.obj_boss0.addTexture(this.calnoNor, "Ships\\ani_bossbody0_hit");
            this.obj_boss0.randomstartframe = true;
            this.obj_boss0.defaultHealth = 200f;
            this.obj_boss0.objOnDestroy = new GameObj2D(this.calnoNor, particle3);
            this.obj_boss0.objOnDestroy.addParticleEmitter(m);
            this.obj_boss0.objOnDestroy.addParticleEmitter(particle2);
            this.obj_boss0.objOnDestroy.addParticleEmitter(particle);
            this.obj_boss2 = new GameObj2D(this.calnoNor, "Ships\\ani_bossbody2", 8, 1, 0, 5);
            this.obj_boss2.addTexture(this.calnoNor, "Ships\\ani_bossbody0_hit");
            this.obj_boss2.randomstartframe = true;
            this.obj_boss2.defaultHealth = 200f;
            this.obj_boss2.objOnDestroy = new GameObj2D(this.calnoNor, particle3);
            this.obj_boss2.objOnDestroy.addParticleEmitter(m);
            this.obj_boss2.objOnDestroy.addParticleEmitter(particle2);
            this.obj_boss2.objOnDestroy.addParticleEmitter(particle);
            this.obj_boss3 = new GameObj2D(this.calnoNor, "Ships\\ani_bossbody3", 8, 1, 0, 5);
            this.obj_boss3.addTexture(this.calnoNor, "Ships\\ani_bossbody0_hit");
            this.obj_boss3.randomstartframe = true;
            this.obj_boss3.defaultHealth = 200f;
            this.obj_boss3.objOnDestroy = new GameObj2D(this.calnoNor, particle3);
            this.obj_boss3.objOnDestroy.addParticleEmitter(m);
            this.obj_boss3.objOnDestroy.addParticleEmitter(particle2);
            this.obj_boss3.objOnDestroy.addParticleEmitter(particle);
            ParticleEmitter2D particle4 = new ParticleEmitter2D(this.calnoNor, "Particles\\spr_smokeParticle", 0, 0, 10, rn);
            particle4.setSpeed(0f, 0f);
            particle4.setScale(0.25f, 0.5f);
            particle4.setAcceleration(0.5f, 0.5f, 2f, false);
            particle4.setClusterSize(2, 3);
            particle4.setEmitterOffset(7, -1);
            particle4.setEmitterSize(5, 6);
            particle4.setFade(0f, 0f, 0.06f, 0.06f, true);
            particle4.Update(Vector2.Zero);
            // Every pooled bomb is built from this one template and its smoke emitter.
            this.bombObj = new GameObj2D(this.calnoNor, "WorldElements\\spr_bomb");
            this.bombObj.addParticleEmitter(particle4);
            // This reads player[0].diff, not the diff argument; below 3, ships get 400 and bosses
            // 800, otherwise bosses keep 200. The armored swooper and dropper chain to
            // obj_ship_Swooper and obj_ship_Dropper themselves, so their second stage gets the new
            // value too.
            if (this.calnoNor.player[0].diff < 3)
            {
                this.obj_ship_Dropper.defaultHealth = 400f;
                this.obj_ship_Homer.defaultHealth = 400f;
                this.obj_ship_Patroller.defaultHealth = 400f;
                this.obj_ship_Patroller_armor.defaultHealth = 400f;
                this.obj_ship_Swooper.defaultHealth = 400f;
                this.obj_ship_Swooper_armor.defaultHealth = 400f;
                this.obj_ship_Dropper_armor.defaultHealth = 400f;
                this.obj_ship_ZigZag.defaultHealth = 400f;
                this.obj_boss.defaultHealth = 800f;
                this.obj_boss0.defaultHealth = 800f;
                this.obj_boss1.defaultHealth = 800f;
                this.obj_boss2.defaultHealth = 800f;
                this.obj_boss3.defaultHealth = 800f;
            }
            this.maxbombs = 10;
            // All maxbombs bombs are created once here; UpdateBombs recycles slots rather than
            // allocating.
            this.bomb = new Bomb[this.maxbombs];
            for (int i = 0; i < this.maxbombs; i++)
            {
                this.bomb[i] = new Bomb(this.calnoNor, this.bombObj, Vector2.Zero);
                this.bomb[i].Show();
            }
        }

        /// <summary>
        /// Scales by difficulty with shifts: levels 0 and 3 double the delay and halve the speeds,
        /// 1 and 4 keep them, 2 and 5 halve the delay and double the speeds. With 50, 2, 6, level 0
        /// gives 100 and 1 to 3, level 2 gives 25 and 4 to 12. Any other level leaves the fields as
        /// they were.
        /// </summary>
        public void setBombSpeeds(int bd, int min, int max)
        {
            switch (this.diff)
            {
                case 0:
                    this.bombDelay = bd << 1;
                    this.minBombSpeed = min >> 1;
                    this.maxBombSpeed = max >> 1;
                    break;

                case 1:
                    this.bombDelay = bd;
                    this.minBombSpeed = min;
                    this.maxBombSpeed = max;
                    break;

                case 2:
                    this.bombDelay = bd >> 1;
                    this.minBombSpeed = min << 1;
                    this.maxBombSpeed = max << 1;
                    break;

                case 3:
                    this.bombDelay = bd << 1;
                    this.minBombSpeed = min >> 1;
                    this.maxBombSpeed = max >> 1;
                    break;

                case 4:
                    this.bombDelay = bd;
                    this.minBombSpeed = min;
                    this.maxBombSpeed = max;
                    break;

                case 5:
                    this.bombDelay = bd >> 1;
                    this.minBombSpeed = min << 1;
                    this.maxBombSpeed = max << 1;
                    break;
            }
        }

        /// <summary>
        /// Returns the world point under a random ship when the delay runs out, else Vector2.Zero.
        /// Zero also comes back when no ships remain or the chosen ship is destroying, and that
        /// attempt is lost because the counter was already reset.
        /// </summary>
        public Vector2 DropNextBomb()
        {
            // With fewer than four ships the delay becomes 200 calls whatever the difficulty, and
            // this method does not put the earlier value back.
            if (this.enemyShip.Count < 4)
            {
                this.bombDelay = 200;
            }
            Vector2 bombPos = Vector2.Zero;
            this.bombDelayCount++;
            // Strictly greater, so with bombDelay 50 the drop happens on the 51st call.
            if (this.bombDelayCount > this.bombDelay)
            {
                this.bombDelayCount = 0;
                if (this.enemyShip.Count > 0)
                {
                    int index = this.rn.Next(this.enemyShip.Count);
                    if (!this.enemyShip[index].destroying)
                    {
                        // Armada pos plus ship pos gives the ship's world position; adding half
                        // its width and its full height moves to the middle of its lower edge.
                        bombPos = this.pos + this.enemyShip[index].pos + new Vector2(this.enemyShip[index].gameObj2D.size.X * 0.5f, this.enemyShip[index].gameObj2D.size.Y);
                    }
                }
            }
            return bombPos;
        }

        /// <summary>
        /// Launches at most one bomb per call into the next ring slot, then moves each enabled bomb
        /// straight down by its speed and hides any that pass 720 units below the camera's Y.
        /// </summary>
        public void UpdateBombs(Vector2 cam)
        {
            Vector2 bombPos = this.DropNextBomb();
            // Vector2.Zero is the no-drop signal from DropNextBomb.
            if (bombPos != Vector2.Zero)
            {
                this.bomb[this.nextbomb].pos = bombPos;
                // Random.Next excludes the upper bound, so minimum 2 and maximum 6 give speeds 2
                // to 5.
                this.bomb[this.nextbomb].speed = this.rn.Next(this.minBombSpeed, this.maxBombSpeed);
                this.bomb[this.nextbomb].Show();
                this.nextbomb++;
                // On wrap the slot is reused even if its bomb is still falling, so no more than
                // maxbombs bombs are ever live.
                if (this.nextbomb >= this.maxbombs)
                {
                    this.nextbomb = 0;
                }
            }
            for (int i = 0; i < this.maxbombs; i++)
            {
                if (this.bomb[i].Enabled)
                {
                    this.bomb[i].Update();
                    this.bomb[i].pos.Y += this.bomb[i].speed;
                    if (this.bomb[i].pos.Y > (cam.Y + 720f))
                    {
                        this.bomb[i].Hide();
                    }
                }
            }
        }

        /// <summary>
        /// Homers get the player's X relative to the armada, matching the armada-relative positions
        /// ships use; every other enabled ship has Update called twice per pass.
        /// </summary>
        private void UpdateShips(GameElement2D playerEl)
        {
            for (int i = 0; i < this.enemyShip.Count; i++)
            {
                if (this.enemyShip[i].Enabled)
                {
                    if (this.enemyShip[i] is Ship_Homer)
                    {
                        ((Ship_Homer)this.enemyShip[i]).Update(playerEl.pos.X - this.pos.X);
                    }
                    else
                    {
                        this.enemyShip[i].Update();
                        this.enemyShip[i].Update();
                    }
                }
                else
                {
                    // i-- keeps the loop on the same index, so the ship that shifts into this slot
                    // after removal is not skipped.
                    this.enemyShip.RemoveAt(i--);
                }
            }
        }

        /// <summary>
        /// Adds one row: a character's index is its column, at x = index * gsx and y = shipy * gsy.
        /// Uppercase P, S and D use armored templates, lowercase p, s and d plain ones, h a homer,
        /// z a zigzag, and b, 0, 1, 2 and 3 boss bodies. Other characters add nothing but still
        /// take a column, so 'p d' on the second call gives ships at (0, gsy) and (2 * gsx, gsy).
        /// </summary>
        protected void processArmadaString(string astring)
        {
            char[] chArray = astring.ToCharArray();
            // Walks right to left, so ships enter the list in reverse column order.
            for (int i = chArray.Length - 1; i >= 0; i--)
            {
                char ch = chArray[i];
                switch (ch)
                {
                    case 'P':
                        this.enemyShip.Add(new Ship_Patroller(this.calnoNor, this.obj_ship_Patroller_armor, new Vector2(((float)i) * this.gsx, this.shipy * this.gsy), this.diff, this.rn));
                        break;

                    case 'S':
                        this.enemyShip.Add(new Ship_Swooper_L(this.calnoNor, this.obj_ship_Swooper_armor, new Vector2(((float)i) * this.gsx, this.shipy * this.gsy), this.diff, this.rn));
                        break;

                    case 'D':
                        this.enemyShip.Add(new Ship_Dropper(this.calnoNor, this.obj_ship_Dropper_armor, new Vector2(((float)i) * this.gsx, this.shipy * this.gsy), this.diff, this.rn));
                        break;

                    case 'h':
                        this.enemyShip.Add(new Ship_Homer(this.calnoNor, this.obj_ship_Homer, new Vector2(((float)i) * this.gsx, this.shipy * this.gsy), this.diff, this.rn));
                        break;

                    case 'b':
                        this.enemyShip.Add(new Ship_Boss(this.calnoNor, this.obj_boss, new Vector2(((float)i) * this.gsx, this.shipy * this.gsy), this.diff, this.rn));
                        break;

                    case '1':
                        this.enemyShip.Add(new Ship_Boss(this.calnoNor, this.obj_boss1, new Vector2(((float)i) * this.gsx, this.shipy * this.gsy), this.diff, this.rn));
                        break;

                    case '0':
                        this.enemyShip.Add(new Ship_Boss(this.calnoNor, this.obj_boss0, new Vector2(((float)i) * this.gsx, this.shipy * this.gsy), this.diff, this.rn));
                        break;

                    case '2':
                        this.enemyShip.Add(new Ship_Boss(this.calnoNor, this.obj_boss2, new Vector2(((float)i) * this.gsx, this.shipy * this.gsy), this.diff, this.rn));
                        break;

                    case '3':
                        this.enemyShip.Add(new Ship_Boss(this.calnoNor, this.obj_boss3, new Vector2(((float)i) * this.gsx, this.shipy * this.gsy), this.diff, this.rn));
                        break;

                    case 'p':
                        this.enemyShip.Add(new Ship_Patroller(this.calnoNor, this.obj_ship_Patroller, new Vector2(((float)i) * this.gsx, this.shipy * this.gsy), this.diff, this.rn));
                        break;

                    case 's':
                        this.enemyShip.Add(new Ship_Swooper_L(this.calnoNor, this.obj_ship_Swooper, new Vector2(((float)i) * this.gsx, this.shipy * this.gsy), this.diff, this.rn));
                        break;

                    case 'd':
                        this.enemyShip.Add(new Ship_Dropper(this.calnoNor, this.obj_ship_Dropper, new Vector2(((float)i) * this.gsx, this.shipy * this.gsy), this.diff, this.rn));
                        break;

                    case 'z':
                        this.enemyShip.Add(new Ship_ZigZag(this.calnoNor, this.obj_ship_ZigZag, new Vector2(((float)i) * this.gsx, this.shipy * this.gsy), this.diff, this.rn));
                        break;
                }
            }
            this.shipy += 1f;
        }

        /// <summary>
        /// Empty here; being virtual, a derived armada can supply its own behaviour.
        /// </summary>
        public virtual void slamSide(PlatformerLevel_IAIS lev)
        {

        }

        /// <summary>
        /// While hidden only base.Update runs, so ships, bombs and position all stay frozen.
        /// </summary>
        public virtual void Update(PlatformerLevel_IAIS lev, GameTime gameTime, Vector2 cam, GameElement2D playerEl)
        {
            if (base.Visible)
            {
                // Bombs still get this frame's UpdateBombs call, but once Visible is false nothing
                // here moves them again.
                if (this.enemyShip.Count < 1 && !waitforbosstodie)
                {
                    base.Visible = false;
                    this.destroyed = true;
                }
                else
                {
                    this.UpdateShips(playerEl);
                    // vector is the armada's gap from its target. Above the target (negative Y) it
                    // closes 5% per update, below it 3%, so a gap of (0, -200) raises pos.Y by 10.
                    // When the Y gap is exactly zero, any X gap is left alone.
                    Vector2 vector = (this.pos - cam) - this.screenPos;
                    if (vector.Y < 0f)
                    {
                        this.pos -= vector * 0.05f;
                    }
                    if (vector.Y > 0f)
                    {
                        this.pos -= vector * 0.03f;
                    }
                }
                this.UpdateBombs(cam);
            }
            base.Update(gameTime);
        }

        /// <summary>
        /// Starts 500 units left of the camera at its height; with screenPos (224, 96) the first
        /// gap is (-724, -96) and Update's first step moves pos by (36.2, 4.8).
        /// </summary>
        public void Show(Vector2 cam)
        {
            base.Visible = true;
            this.pos = cam - new Vector2(500f, 0f);
        }

        /// <summary>
        /// Draws nothing unless visible; otherwise each bomb in the pool, then each ship with the
        /// armada pos passed as its offset, through the game's alphaBatch.
        /// </summary>
        public virtual void Draw(GameTime gameTime, Vector2 cam)
        {
            if (base.Visible)
            {
                for (int i = 0; i < this.bomb.Count<Bomb>(); i++)
                {
                    this.bomb[i].Draw(cam);
                }
                for (int j = 0; j < this.enemyShip.Count<EnemyShip>(); j++)
                {
                    this.enemyShip[j].Draw(this.calnoNor.alphaBatch, cam, this.pos);
                }
            }
        }
    }
}
