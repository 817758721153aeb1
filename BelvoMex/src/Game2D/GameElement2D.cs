/*
 * Runs one on-screen 2D object built from a shared GameObj2D template. Each update it steps a
 * sprite-sheet animation, follows a scripted list of moves and pauses, and carries attached slave
 * elements at fixed offsets. It then advances its particle emitters and passes itself to the
 * template's Update. Template data is copied in by setGameObj2D, which destroy calls again to turn
 * the element into the template's follow-up object. Drawing picks the additive or alpha sprite
 * batch separately for each emitter and for the element itself.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using System;
using BelvoMex.Game2D.Particles;
using System.Linq;

namespace BelvoMex.Game2D
{
    /// <summary>
    /// One playable range of a sprite sheet, from startFrame to endFrame inclusive as (column, row)
    /// cells, with a repeat count (0 loops forever) and the number of updates to wait between
    /// frames.
    /// </summary>
    public class AnimationFrameSet
    {
        public Vector2 startFrame;
        public Vector2 endFrame;
        public int animReps;
        public int animFrameSkip;
        public AnimationFrameSet(Vector2 startFrame, Vector2 endFrame, int animReps, int animFrameSkip)
        {
            this.startFrame = startFrame;
            this.endFrame = endFrame;
            this.animReps = animReps;
            this.animFrameSkip = animFrameSkip;
        }
        
    }


    public class GameElement2D : XDrawableGameComponent
    {
        public GameObj2D gameObj2D;
        public Vector2 pos;
        public Vector2 startpos;
        /// <summary>
        /// Step vectors added to pos once per update; an entry whose X is 9999 is a pause of Y
        /// frames instead. Indexes line up with moveto.
        /// </summary>
        public List<Vector2> move;
        /// <summary>
        /// Targets relative to startpos; a step entry ends when pos equals startpos plus the entry
        /// exactly.
        /// </summary>
        public List<Vector2> moveto;
        public float rot;

        /// <summary>
        /// Alternative move/moveto lists chosen with setMoveSet; addMove(set, ...) and setMoveSet
        /// index into them directly.
        /// </summary>
        public List<List<Vector2>> moveset;
        public List<List<Vector2>> movetoset;
        public int moveSetNum;
        public int movenum;
        public int movepausecounter;
        /// <summary>
        /// When true the script runs once and move is then cleared; otherwise movenum wraps back to
        /// 0.
        /// </summary>
        public bool moveonce;

        /// <summary>
        /// Gates the move script in Update; set by addMove or by a template that has moves, and not
        /// cleared by setGameObj2D.
        /// </summary>
        public bool moving;

        public bool animated;
        public bool animating;
        public bool animationDone;
        public int animCurrentRep;
        /// <summary>
        /// Updates already waited on the current frame, compared against the active set's
        /// animFrameSkip.
        /// </summary>
        public int animFramesSkipped;
        /// <summary>
        /// Current sheet cell as (column, row); it steps along a row and wraps to the next row at
        /// animFrames.X.
        /// </summary>
        public Vector2 animFrame;
        public List<AnimationFrameSet> animationFrameSet;
        public int currentAnimationFrameSet;

        public CollisionType2D collisionType;
        public CollisionAffects collisionAffects;

        public Color color;

        public int texNum;

        public float health;

        public bool destroying;
        public bool destroyed;

        protected Random rn;
        public List<ParticleEmitter2D> particleEmitter;

		/// <summary>
		/// Slaves copy the master's Visible and Enabled flags and, while enabled, are placed at the
		/// master's pos plus the offset at the same index in slaveOffset.
		/// </summary>
		public GameElement2D master;
		public List<GameElement2D> slave;
        public List<Vector2> slaveOffset;
		public bool updateSlavePosition;
        public bool updateSlaveVisibility;
        public bool additive;


        /// <summary>
        /// Starts at the origin.
        /// </summary>
        public GameElement2D(CalnoNorGame game, GameObj2D gameObj2D)
            : base(game)
        {
            health = gameObj2D.defaultHealth;
            texNum = 0;
            rn = new Random();
            pos = Vector2.Zero;
            startpos = pos;


            // rn and pos must already be set here: setGameObj2D uses rn for random texture and
            // frame picks and updates the new emitters at pos.
            setGameObj2D(gameObj2D);

            // Collision settings are copied only in the constructors, so a template swap in
            // destroy keeps the original ones.
            collisionType = gameObj2D.collisionType;
            collisionAffects = gameObj2D.collisionAffects;

            color = Color.White;

            updateSlavePosition = true;
            updateSlaveVisibility = true;
            rot = 0;
            Show();
        }

        /// <summary>
        /// Same as the first constructor but starting at the given pos.
        /// </summary>
        public GameElement2D(CalnoNorGame game, GameObj2D gameObj2D, Vector2 pos)
            : base(game)
        {
            health = gameObj2D.defaultHealth;
            texNum = 0;
            rn = new Random();


            this.pos = pos;
            startpos = pos;

            setGameObj2D(gameObj2D);

            collisionType = gameObj2D.collisionType;
            collisionAffects = gameObj2D.collisionAffects;

            color = Color.White;

            updateSlavePosition = true;
            updateSlaveVisibility = true;
            rot = 0;
            Show();
        }

        /// <summary>
        /// Passing in one Random lets many elements draw from a single generator.
        /// </summary>
        public GameElement2D(CalnoNorGame game, GameObj2D gameObj2D, Vector2 pos, Random rn)
            : base(game)
        {
            health = gameObj2D.defaultHealth;
            texNum = 0;
            this.rn = rn;


            this.pos = pos;
            startpos = pos;

            setGameObj2D(gameObj2D);

            collisionType = gameObj2D.collisionType;
            collisionAffects = gameObj2D.collisionAffects;

            color = Color.White;

            updateSlavePosition = true;
            updateSlaveVisibility = true;
            rot = 0;
            Show();
        }

        /// <summary>
        /// Loads per-element state from a template: texture index, animation state, copies of its
        /// move lists and new emitters built from its emitter list.
        /// </summary>
        public void setGameObj2D(GameObj2D gameObj2D)
        {
            this.gameObj2D = gameObj2D;

            additive = gameObj2D.additive;

            if (gameObj2D.useTexture && this.gameObj2D.randomstarttexture)
            {
                if (this.gameObj2D.tex.Count() > 1)
                {
                    // Picks an index in [0, count), for example 0 to 2 when there are three
                    // textures.
                    texNum = rn.Next(this.gameObj2D.tex.Count());
                }
            }

            animated = gameObj2D.animated;
            animating = animated;

            animationDone = false;
            animCurrentRep = 0;
            animFramesSkipped = 0;
            animFrame = new Vector2(0, 0);

            if (gameObj2D.randomstartframe)
            {
                // Random phase within the frame-skip wait, and a random cell with X in [0,
                // animFrames.X) and Y in [0, animFrames.Y).
                animFramesSkipped = rn.Next(gameObj2D.animFrameSkip);
                animFrame = new Vector2(rn.Next((int)gameObj2D.animFrames.X), rn.Next((int)gameObj2D.animFrames.Y));
            }

            // A new list filled entry by entry, so adding or clearing moves on this element leaves
            // the template's list untouched.
            move = new List<Vector2>();
            if (gameObj2D.move.Count > 0)
            {
                moving = true;
                for (int i = 0; i < gameObj2D.move.Count; i++)
                {
                    move.Add(gameObj2D.move[i]);
                }
            }

            moveto = new List<Vector2>();
            if (gameObj2D.moveto.Count > 0)
            {
                for (int i = 0; i < gameObj2D.moveto.Count; i++)
                {
                    moveto.Add(gameObj2D.moveto[i]);
                }
            }

            moveonce = gameObj2D.moveonce;


            setDefaultAnimationFrameSet();


            if (gameObj2D.useParticleEmitter)
            {
                particleEmitter = new List<ParticleEmitter2D>();

                foreach (ParticleEmitter2D pe in gameObj2D.particleEmitter)
                {
                    particleEmitter.Add(new ParticleEmitter2D(calnoNor, pe));
                }

                // Each new emitter gets the current pos once so it starts where the element is.
                foreach (ParticleEmitter2D pe in particleEmitter)
                {
                    pe.Update(pos);
                }
            }
        }

        /// <summary>
        /// The default set covers the whole sheet, from (0,0) to animFrames minus (1,1), e.g. (3,1)
        /// for a 4 by 2 sheet. On a new element currentAnimationFrameSet is already 0, so selecting
        /// set 0 keeps the random start frame; when destroy reloads a template and another set was
        /// active, the frame is reset to (0,0).
        /// </summary>
        private void setDefaultAnimationFrameSet()
        {
            if (gameObj2D.animated)
            {
                this.animationFrameSet = new List<AnimationFrameSet>();

                addAnimationFrameSet(Vector2.Zero, gameObj2D.animFrames - new Vector2(1, 1), gameObj2D.animReps, gameObj2D.animFrameSkip);
                setAnimationFrameSet(0);
            }
        }

        public void addAnimationFrameSet(Vector2 startFrame, Vector2 endFrame, int animReps, int animFrameSkip)
        {
            this.animationFrameSet.Add(new AnimationFrameSet(startFrame, endFrame, animReps, animFrameSkip));
        }


        /// <summary>
        /// The start frame and the repetition and skip counts are reset only when the set
        /// changes, so reselecting the current set resumes where it was.
        /// </summary>
        public void setAnimationFrameSet(int set)
        {
            if (currentAnimationFrameSet != set)
            {
                currentAnimationFrameSet = set;
                animFrame = this.animationFrameSet[set].startFrame;
                animCurrentRep = 0;
                animFramesSkipped = 0;
            }
            // Selecting a set always restarts playback, even for a set that had finished.
            animating = true;
            animationDone = false;
        }

        /// <summary>
        /// startpos becomes the current position, so the set's targets are relative to here. move
        /// and moveto refer to the stored lists themselves, so later additions to that set, or a
        /// moveonce clear, act on both.
        /// </summary>
        public void setMoveSet(int setnum)
        {
            this.moveSetNum = setnum;
            startpos = pos;
            move = moveset[setnum];
            moveto = movetoset[setnum];
            movenum = 0;
        }

        /// <summary>
        /// Collision tests hand this element's position and the other's position and size to the
        /// template.
        /// </summary>
        public virtual bool collidedPrecise(GameElement2D otherEl)
        {
            return gameObj2D.collidedPrecise(pos, otherEl.pos, otherEl.gameObj2D.size);
        }

        public virtual bool collidedPrecise(GameElement2D otherEl, List<Vector2> hp)
        {
            return gameObj2D.collidedPrecise(pos, otherEl.pos, otherEl.gameObj2D.size, hp);
        }

        public virtual bool collidedPrecise(Vector2 otherElPos, Vector2 otherElSize)
        {
            return gameObj2D.collidedPrecise(pos, otherElPos, otherElSize);
        }

        public virtual bool collidedSquare(GameElement2D otherEl)
        {
            return gameObj2D.collidedSquare(pos, otherEl.pos, otherEl.gameObj2D.size);
        }

        public virtual bool collidedSquare(Vector2 otherElPos, Vector2 otherElSize)
        {
            return gameObj2D.collidedSquare(pos, otherElPos, otherElSize);
        }

        /// <summary>
        /// Appends a step and switches the move script on.
        /// </summary>
        public virtual void addMove(float mx, float my)
        {
            moving = true;
            move.Add(new Vector2(mx, my));
        }

        public virtual void addMoveTo(float mx, float my)
        {
            moveto.Add(new Vector2(mx, my));
        }

        /// <summary>
        /// Stored as X = 9999 with the frame count in Y, plus a zero target so move and moveto keep
        /// equal lengths. Update advances once its counter exceeds Y, so a 3-frame pause lasts 4
        /// updates.
        /// </summary>
        public virtual void addMovePause(float frames)
        {
            move.Add(new Vector2(9999, frames));
            moveto.Add(Vector2.Zero);
        }

        /// <summary>
        /// Writes to a stored set; moving is switched on even when that set is not the active one.
        /// </summary>
        public virtual void addMove(int set, float mx, float my)
        {
            moving = true;
            moveset[set].Add(new Vector2(mx, my));
        }

        public virtual void addMoveTo(int set, float mx, float my)
        {
            movetoset[set].Add(new Vector2(mx, my));
        }

        public virtual void addMovePause(int set, float frames)
        {
            moveset[set].Add(new Vector2(9999, frames));
            movetoset[set].Add(Vector2.Zero);
        }

		/// <summary>
		/// Copies the master's current Visible and Enabled flags before registering with it;
		/// addSlave makes the same link from the master's side.
		/// </summary>
		public virtual void setMasterTo(GameElement2D el, Vector2 slaveOffset)
		{
			this.master = el;
            this.Visible = el.Visible;
            this.Enabled = el.Enabled;

			el.addSlaveFinal(this, slaveOffset);
		}

		public virtual void addSlave(GameElement2D el, Vector2 slaveOffset)
		{
			el.setMasterTo(this, slaveOffset);
		}

        /// <summary>
        /// Both lists are created on first use and appended together, so slave[i] always pairs with
        /// slaveOffset[i].
        /// </summary>
        public virtual void addSlaveFinal(GameElement2D el, Vector2 slaveOffset)
        {
            if (this.slave == null)
            {
                this.slave = new List<GameElement2D>();
                this.slaveOffset = new List<Vector2>();
            }
            this.slave.Add(el);
            this.slaveOffset.Add(slaveOffset);
        }

        /// <summary>
        /// Per call: sync slave flags, step the animation, check destroy progress, then, only while
        /// Enabled, place slaves and run the move script; emitters and the template update last.
        /// </summary>
        public virtual void Update()
		{

            if (updateSlaveVisibility)
            {
                if (slave != null)
                {
                    // While destroying, slaves keep their own flags.
                    if (!destroying)
                    {
                        foreach (GameElement2D el in slave)
                        {
                            el.Enabled = this.Enabled;
                            el.Visible = this.Visible;
                        }
                    }
                }
            }


			// Animation only advances while visible, so a hidden or cloaked element keeps its
			// frame.
			if (Visible && animating)
			{


				// With animFrameSkip 2 the frame changes on every third update: the counter goes
				// 1, 2, then resets and the frame steps.
				if (animFramesSkipped < this.animationFrameSet[currentAnimationFrameSet].animFrameSkip)
				{
					animFramesSkipped++;
				}
				else
				{
					animFramesSkipped = 0;

                    // Exact match on the end cell, so endFrame must be a cell reached by stepping
                    // along rows from startFrame.
                    if (animFrame == this.animationFrameSet[currentAnimationFrameSet].endFrame)
					{
						// With animReps 2 the range plays twice: the first end hit returns to
						// startFrame, the second stops on endFrame and sets animationDone.
						if (this.animationFrameSet[currentAnimationFrameSet].animReps > 0)
						{
							animCurrentRep++;
							if (animCurrentRep >= this.animationFrameSet[currentAnimationFrameSet].animReps)
							{
                                animCurrentRep = 0;
                                animating = false;
								animationDone = true;
							}
                            else
                            {
                                animFrame = this.animationFrameSet[currentAnimationFrameSet].startFrame;
                            }
						}
                        else
                        {
                            animFrame = this.animationFrameSet[currentAnimationFrameSet].startFrame;
                        }
					}
					else
					{
                        animFrame.X += 1;
                        if (animFrame.X >= gameObj2D.animFrames.X){
                            animFrame.X = 0;
                            animFrame.Y += 1;
                        }
					}



                }
            }




            // While destroying, the element finishes once all emitters report destroyed or,
            // without emitters, once its animation has completed or at once if it has none.
            if (destroying)
            {
                if (gameObj2D.useParticleEmitter)
                {
                    bool doney = true;

                    foreach (ParticleEmitter2D part in particleEmitter)
                    {
                        if (!part.destroyed)
                        {
                            doney = false;
                        }
                    }

                    if (doney)
                    {
                        this.destroy();
                    }
                }
                else
                {
                    if (animationDone || !animated)
                    {
                        this.destroy();
                    }
                }
            }

			if (Enabled)
			{
				if (updateSlavePosition)
				{
					if (slave != null)
					{
						foreach (GameElement2D el in slave)
						{
                            if (el.Enabled)
                            {
                                // IndexOf returns the first match, so a slave listed twice uses
                                // its first offset.
                                el.pos = pos + slaveOffset[slave.IndexOf(el)];
                            }
						}
					}
				}

                if (moving && move.Count > 0)
                {
					if (move[movenum].X == 9999)
					{
						movepausecounter++;
						if (movepausecounter > move[movenum].Y)
						{
							movenum++;
							movepausecounter = 0;
						}
					}
					else
					{
						moveIt(move[movenum]);
                        // Exact vector equality: from startpos (0,0), steps of (2,0) toward a
                        // target of (10,0) match after five updates.
                        if (pos == moveto[movenum] + startpos)
						{
							movenum++;
						}
					}
                    // When movenum passes moveto's length, clearing move stops further updates at
                    // the Count check, while looping restarts at entry 0 with startpos unchanged.
                    if (movenum >= moveto.Count)
                    {
                        if (moveonce)
                        {
                            move.Clear();
                        }
						else
						{
							movenum = 0;
						}
                    }
				}

			}

			// Emitters follow pos even while the element is disabled.
			if (gameObj2D.useParticleEmitter)
			{

                foreach (ParticleEmitter2D pe in particleEmitter)
                {
                    pe.Update(pos);
                }
				
			}

            gameObj2D.Update(this);

		}

        public void moveIt(Vector2 theMove)
        {
            pos += theMove;
        }

        /// <summary>
        /// Health 10 hit for 4 leaves 6; a further 7 gives -1, which is clamped to 0 and calls
        /// destroy. Any later hit at 0 calls destroy again.
        /// </summary>
        public virtual void damage(int damageAmount)
        {
            this.damage((float)damageAmount);
        }

        public virtual void damage(float damageAmount)
        {
            health -= damageAmount;

            if (health <= 0.0f)
            {
                health = 0.0f;
                destroy();
            }
        }

        /// <summary>
        /// Slaves are destroyed first. With a follow-up object the element turns into it, shifted
        /// by objOnDestroyOffset; otherwise it is hidden and marked destroyed.
        /// </summary>
        public virtual void destroy()
        {
            if (slave != null)
            {
                foreach (GameElement2D el in slave)
                {
                    el.destroy();
                }
            }

            if (gameObj2D.objOnDestroy != null)
            {
                pos += gameObj2D.objOnDestroyOffset;

                setGameObj2D(gameObj2D.objOnDestroy);
                currentAnimationFrameSet = 0;
                movenum = 0;
                // gameObj2D is now the follow-up template, so this checks the follow-up's own
                // follow-up. Without one, destroying is set and Update calls destroy again once
                // emitters or animation finish; with one, the element stays in its new form until
                // destroy is called again.
                if (gameObj2D.objOnDestroy == null)
                {
                    destroying = true;
                }
            }
            else
            {
                Hide();
                destroyed = true;
            }
        }

        public virtual void Hide()
        {
            this.Visible = false;
            this.Pause();
        }

        /// <summary>
        /// Only hides it: Enabled stays on, so Update still moves it and its slaves.
        /// </summary>
        public virtual void Cloak()
        {
            this.Visible = false;
            UpdateSlave();
        }

        public virtual void Show()
        {
            this.Visible = true;
            this.Resume();
        }

        public virtual void Pause()
        {
            this.Enabled = false;
            UpdateSlave();
        }

        public virtual void Resume()
        {
            this.Enabled = true;
            UpdateSlave();
        }

        private void UpdateSlave()
        {
            if (slave != null)
            {
                foreach (GameElement2D el in slave)
                {
                    el.Visible = this.Visible;
                    el.Enabled = this.Enabled;
                }
            }
        }

        /// <summary>
        /// Draws with no camera offset.
        /// </summary>
        public virtual void Draw()
        {
            Draw(Vector2.Zero);
        }

        public virtual void Draw(Vector2 cam)
        {
            if (Visible)
            {
                // Each emitter picks its batch by its own additive flag; the texture and label use
                // the element's flag, copied from the template.
                if (gameObj2D.useParticleEmitter)
                {
                    foreach (ParticleEmitter2D part in particleEmitter)
                    {
                        SpriteBatch batch = part.additive ? calnoNor.additiveBatch : calnoNor.alphaBatch;
                        part.Draw(batch, pos, cam);
                    }
                }

                if (gameObj2D.useTexture)
                {
                    SpriteBatch batch = additive ? calnoNor.additiveBatch : calnoNor.alphaBatch;
                    gameObj2D.Draw(batch, this, pos, cam);
                }

                if (gameObj2D.useLabel)
                {
                    SpriteBatch batch = additive ? calnoNor.additiveBatch : calnoNor.alphaBatch;
                    gameObj2D.Draw(batch, this, pos, cam);
                }
            }
        }




    }

}
