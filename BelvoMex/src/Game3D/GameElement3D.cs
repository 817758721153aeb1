/*
 * Runs one 3D object built from a GameObj3D template. Each update it advances a frame index,
 * follows a scripted list of moves and pauses, carries slave elements at fixed offsets, updates
 * its particle emitters and passes itself to the template's Update. Frames are a single index from
 * 0 to animFrames - 1. The move script runs whenever the move list is non-empty, with no separate
 * on/off flag. Destroy either swaps in the template's follow-up object or hides the element;
 * drawing passes emitters a camera point and hands model drawing to the template.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using BelvoMex.Game3D.Particles;

namespace BelvoMex.Game3D
{
    public class GameElement3D : XDrawableGameComponent
    {
        public GameObj3D gameObj3D;
        public Vector3 pos;
        public Vector3 startpos;
        public Vector3 rot;

        /// <summary>
        /// Step vectors added to pos once per update; X of 9999 marks a pause of Y frames. Indexes
        /// line up with moveto, whose entries are targets relative to startpos.
        /// </summary>
        public List<Vector3> move;
        public List<Vector3> moveto;
        /// <summary>
        /// Stored alternative scripts; setMoveSet uses their lists directly rather than copying
        /// them.
        /// </summary>
        public List<List<Vector3>> moveset;
        public List<List<Vector3>> movetoset;
        public int movenum;
        public int movepausecounter;
        public bool moveonce;

        public bool animated;
        public bool animating;
        public bool animationDone;
        public int animCurrentRep;
        public int animFramesSkipped;
        /// <summary>
        /// Frame index, kept within 0 to animFrames - 1.
        /// </summary>
        public int animFrame;
        /// <summary>
        /// Each entry holds a start and end frame, a repeat count and a frame skip; the default
        /// entry spans every frame.
        /// </summary>
        public List<animationFrameSet> animationFrameSet;
        public int currentAnimationFrameSet;

        public Color color;
        /// <summary>
        /// Index into the template's models, chosen at random when randomstartmodel is set.
        /// </summary>
        public int modelNum;

        public float health;


        public bool destroying;
        public bool destroyed;

        protected Random rn;
        public List<ParticleEmitter3D> particleEmitter;

        public GameElement3D master;
        public List<GameElement3D> slave;
        public List<Vector3> slaveOffset;
        public bool updateSlavePosition;
        public bool updateSlaveVisibility;
        /// <summary>
        /// Copied from the template; Draw here does not read it.
        /// </summary>
        public bool additive;

        /// <summary>
        /// rn and pos are set before setGameObj3D, which uses rn for random picks and updates the
        /// new emitters at pos.
        /// </summary>
        public GameElement3D(CalnoNorGame game, GameObj3D gameObj3D, Vector3 pos)
            : base(game)
        {
            health = gameObj3D.defaultHealth;
            modelNum = 0;
            rn = new Random();

            this.pos = pos;
            startpos = pos;

            setGameObj3D(gameObj3D);

            color = Color.White;

            updateSlavePosition = true;
            updateSlaveVisibility = true;

            Show();
        }
        /// <summary>
        /// Takes a shared Random instead of creating one.
        /// </summary>
        public GameElement3D(CalnoNorGame game, GameObj3D gameObj3D, Vector3 pos, Random rn)
            : base(game)
        {
            health = gameObj3D.defaultHealth;
            modelNum = 0;
            this.rn = rn;
            
            this.pos = pos;
            startpos = pos;

            setGameObj3D(gameObj3D);

            color = Color.White;

            updateSlavePosition = true;
            updateSlaveVisibility = true;

            Show();
        }

        /// <summary>
        /// Copies the template's per-element data; destroy calls it again to switch to the
        /// follow-up object. Move lists are copied entry by entry, so changes made through this
        /// element do not reach the template.
        /// </summary>
        public void setGameObj3D(GameObj3D gameObj3D)
        {
            this.gameObj3D = gameObj3D;

            additive = gameObj3D.additive;

            if (gameObj3D.useModel && this.gameObj3D.randomstartmodel)
            {
                if (this.gameObj3D.model.Count() > 1)
                {
                    // Index in [0, count).
                    modelNum = rn.Next(this.gameObj3D.model.Count());
                }
            }

            animated = gameObj3D.animated;
            animating = animated;

            animationDone = false;
            animCurrentRep = 0;
            animFramesSkipped = 0;
            animFrame = 0;

            if (gameObj3D.randomstartframe)
            {
                // Random skip phase in [0, animFrameSkip) and random frame in [0, animFrames).
                animFramesSkipped = rn.Next(gameObj3D.animFrameSkip);
                animFrame = rn.Next(gameObj3D.animFrames);
            }

            move = new List<Vector3>();
            if (gameObj3D.move.Count > 0)
            {
                for (int i = 0; i < gameObj3D.move.Count; i++)
                {
                    move.Add(gameObj3D.move[i]);
                }
            }

            moveto = new List<Vector3>();
            if (gameObj3D.moveto.Count > 0)
            {
                for (int i = 0; i < gameObj3D.moveto.Count; i++)
                {
                    moveto.Add(gameObj3D.moveto[i]);
                }
            }

            moveonce = gameObj3D.moveonce;

            setDefaultAnimationFrameSet();

            if (gameObj3D.useParticleEmitter)
            {
                particleEmitter = new List<ParticleEmitter3D>();

                foreach (ParticleEmitter3D pe in gameObj3D.particleEmitter)
                {
                    particleEmitter.Add(new ParticleEmitter3D(pe));
                }

                foreach (ParticleEmitter3D pe in particleEmitter)
                {
                    pe.Update(pos);
                }
            }

        }

        /// <summary>
        /// Adds the full-range set without selecting it: currentAnimationFrameSet is already 0 on a
        /// new element, and animating was set from animated. For a non-animated template the
        /// existing list is left as it is.
        /// </summary>
        private void setDefaultAnimationFrameSet()
        {
            if (gameObj3D.animated)
            {
                this.animationFrameSet = new List<animationFrameSet>();

                addAnimationFrameSet(0, gameObj3D.animFrames - 1, gameObj3D.animReps, gameObj3D.animFrameSkip);
            }
        }

        public void addAnimationFrameSet(int startFrame, int endFrame, int animReps, int animFrameSkip)
        {
            this.animationFrameSet.Add(new animationFrameSet(startFrame, endFrame, animReps, animFrameSkip));
        }


        /// <summary>
        /// Switching sets jumps to the new start frame but keeps the repeat and skip counters and
        /// does not clear animationDone.
        /// </summary>
        public void setAnimationFrameSet(int set)
        {
            if (currentAnimationFrameSet != set)
            {
                currentAnimationFrameSet = set;
                animFrame = this.animationFrameSet[set].startFrame;
            }
            animating = true;
        }

        /// <summary>
        /// startpos becomes the current position, so the set's targets are relative to here; move
        /// and moveto share the stored lists.
        /// </summary>
        public void setMoveSet(int setnum)
        {
            startpos = pos;
            move = moveset[setnum];
            moveto = movetoset[setnum];
            movenum = 0;
        }

        /// <summary>
        /// The template decides collisions from both elements.
        /// </summary>
        public virtual bool collided(GameElement3D other)
        {
            return gameObj3D.collided(this, other);
        }

        public virtual bool boxCollided(GameElement3D other)
        {
            return gameObj3D.boxCollided(this, other);
        }
        
        public virtual void addMove(float mx, float my, float mz)
        {
            move.Add(new Vector3(mx, my, mz));
        }

        public virtual void addMoveTo(float mx, float my, float mz)
        {
            moveto.Add(new Vector3(mx, my, mz));
        }

        /// <summary>
        /// X 9999 with the frame count in Y, plus a zero target to keep both lists equally long. A
        /// 3-frame pause lasts 4 updates, because the counter must exceed Y.
        /// </summary>
        public virtual void addMovePause(float frames)
        {
            move.Add(new Vector3(9999, frames, 0));
            moveto.Add(Vector3.Zero);
        }

        public virtual void addMove(int set, float mx, float my, float mz)
        {
            moveset[set].Add(new Vector3(mx, my, mz));
        }

        public virtual void addMoveTo(int set, float mx, float my, float mz)
        {
            movetoset[set].Add(new Vector3(mx, my, mz));
        }

        public virtual void addMovePause(int set, float frames)
        {
            moveset[set].Add(new Vector3(9999, frames, 0));
            movetoset[set].Add(Vector3.Zero);
        }

        /// <summary>
        /// Copies the master's current Visible and Enabled flags before registering with it;
        /// addSlave makes the same link from the master's side.
        /// </summary>
        public virtual void setMasterTo(GameElement3D el, Vector3 slaveOffset)
        {
            this.master = el;
            this.Visible = el.Visible;
            this.Enabled = el.Enabled;
            el.addSlaveFinal(this, slaveOffset);
        }

        public virtual void addSlave(GameElement3D el, Vector3 slaveOffset)
        {
            el.setMasterTo(this, slaveOffset);
        }

        /// <summary>
        /// Both lists are created together and appended together, keeping slave and slaveOffset
        /// index-aligned.
        /// </summary>
        public virtual void addSlaveFinal(GameElement3D el, Vector3 slaveOffset)
        {
            if (this.slave == null)
            {
                this.slave = new List<GameElement3D>();
                this.slaveOffset = new List<Vector3>();
            }
            this.slave.Add(el);
            this.slaveOffset.Add(slaveOffset);
        }

        /// <summary>
        /// Same order as the 2D element: slave flags, animation, destroy progress, then slave
        /// placement and moves while Enabled, and finally emitters and the template update.
        /// </summary>
        public virtual void Update()
        {

            if (updateSlaveVisibility)
            {
                if (slave != null)
                {
                    if (!destroying)
                    {
                        foreach (GameElement3D el in slave)
                        {
                            el.Enabled = this.Enabled;
                            el.Visible = this.Visible;
                        }
                    }
                }
            }


            if (Visible && animating)
            {


                // With animFrameSkip 1 the frame changes every second update.
                if (animFramesSkipped < this.animationFrameSet[currentAnimationFrameSet].animFrameSkip)
                {
                    animFramesSkipped++;
                }
                else
                {
                    animFramesSkipped = 0;

                    // At endFrame the set either counts a repeat and, after animReps plays, stops
                    // there, or returns to startFrame; animReps 0 loops forever.
                    if (animFrame == this.animationFrameSet[currentAnimationFrameSet].endFrame)
                    {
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
                        // The wrap below only runs when stepping passes the last frame before
                        // endFrame is reached: a set from 3 to 1 of 5 frames goes 3, 4, wraps to
                        // 0, then 1. That wrap counts repeats against the template's animReps, not
                        // the set's, and stops on the last frame.
                        animFrame ++;
                        if (animFrame >= gameObj3D.animFrames)
                        {
                            animFrame = 0;

                            if (gameObj3D.animReps > 0)
                            {
                                animCurrentRep++;
                                if (animCurrentRep >= gameObj3D.animReps)
                                {
                                    animCurrentRep = 0;
                                    animating = false;
                                    animationDone = true;
                                    animFrame = gameObj3D.animFrames - 1;
                                }
                            }
                        }
                    }



                }
            }


            // While destroying, waits for every emitter to report destroyed or, without emitters,
            // for animationDone, then calls destroy again.
            if (destroying)
            {
                if (gameObj3D.useParticleEmitter)
                {
                    bool doney = true;

                    foreach (ParticleEmitter3D part in particleEmitter)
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
                    if (animationDone)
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
                        foreach (GameElement3D el in slave)
                        {
                            if (el.Enabled)
                            {
                                // IndexOf returns the first match, so offsets rely on slave and
                                // slaveOffset staying aligned.
                                el.pos = pos + slaveOffset[slave.IndexOf(el)];
                            }
                        }
                    }
                }

                // A moveonce script clears move at its end, which stops it here.
                if (move.Count > 0)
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
                        // Exact vector equality: from startpos z 0, steps of (0,0,2) reach a
                        // target z of 10 after five updates, so steps must land on the target.
                        if (pos == moveto[movenum] + startpos)
                        {
                            movenum++;
                        }
                    }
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

            // Emitters track pos even while the element is disabled.
            if (gameObj3D.useParticleEmitter)
            {

                foreach (ParticleEmitter3D pe in particleEmitter)
                {
                    pe.Update(pos);
                }

            }

            gameObj3D.Update(this);

        }

        public void moveIt(Vector3 theMove)
        {
            pos += theMove;
        }

        public virtual void damage(int damageAmount)
        {
            this.damage((float)damageAmount);
        }

        /// <summary>
        /// Health is clamped to 0, and each further hit at 0 calls destroy again, moving on through
        /// follow-up objects.
        /// </summary>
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
        /// Slaves are destroyed first. With a follow-up object, pos shifts by its offset and the
        /// template switches; destroying is set only when the new template has no follow-up, so
        /// Update finishes it later. Without a follow-up, the element is hidden and marked
        /// destroyed.
        /// </summary>
        public virtual void destroy()
        {
            if (slave != null)
            {
                foreach (GameElement3D el in slave)
                {
                    el.destroy();
                }
            }

            if (gameObj3D.objOnDestroy != null)
            {
                pos += gameObj3D.objOnDestroyOffset;

                setGameObj3D(gameObj3D.objOnDestroy);

                currentAnimationFrameSet = 0;
                movenum = 0;
                if (gameObj3D.objOnDestroy == null)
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
        /// Invisible but still enabled, so moves and emitters keep running; Hide also pauses.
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

        /// <summary>
        /// Pushes this element's Visible and Enabled flags to every slave.
        /// </summary>
        private void UpdateSlave()
        {
            if (slave != null)
            {
                foreach (GameElement3D el in slave)
                {
                    el.Visible = this.Visible;
                    el.Enabled = this.Enabled;
                }
            }
        }

        /// <summary>
        /// Emitters get the element's pos and the point cam.lookTo + cam.lookFromOffset; the
        /// template draws the model with the full camera.
        /// </summary>
        public virtual void Draw(Camera3D cam)
        {
            if (Visible)
            {
                if (gameObj3D.useParticleEmitter)
                {
                    foreach (ParticleEmitter3D part in particleEmitter)
                    {
                        part.Draw(calnoNor, pos, cam.lookTo + cam.lookFromOffset);
                    }
                }

                if (gameObj3D.useModel)
                {
                    gameObj3D.Draw(calnoNor, this, pos, cam);
                }
            }
        }




    }

}
