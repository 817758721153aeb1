/*
 * Describes one kind of 2D game object that its placed elements share: a texture (possibly an
 * animation sheet, with extra alternate textures), a list of particle emitters, or a text label.
 * Each constructor calls Initialize for the default lists and collision settings, then one
 * InitializeWith* method that decides which of useTexture, useParticleEmitter and useLabel is set.
 * Per-instance state comes from the GameElement2D passed to Draw, including animation frame,
 * texture index, colour and rotation, so many elements can draw one GameObj2D. Collision tests
 * take this object's position as an argument and use size for its box; textured objects add a
 * per-texel alpha test.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using BelvoMex.Game2D.Particles;

namespace BelvoMex.Game2D
{
    public class GameObj2D
    {
        public CalnoNorGame calnoNor;
        public float defaultHealth;
        public string name;
        /// <summary>
        /// The size of one animation frame in texels.
        /// </summary>
        public Vector2 textureSize;
        /// <summary>
        /// Size in logical units, used for culling, collision and the destination rectangle.
        /// halfSize is passed as the rotation origin.
        /// </summary>
        public Vector2 size, halfSize;
        public List<Texture2D> tex;
        public bool useTexture;
        public List<ParticleEmitter2D> particleEmitter;
        public bool useParticleEmitter;
        public CollisionType2D collisionType;
        public int colResult;
        public CollisionAffects collisionAffects;
        public bool destroyOnCollision;
        public List<Vector2> hitPoint;
        public bool animated;
        public int animReps;
        public int animFrameSkip;
        /// <summary>
        /// The sheet's column count (X) and row count (Y).
        /// </summary>
        public Vector2 animFrames;
        public bool randomstartframe;
        public bool randomstarttexture;
        public float layerdepth;
        public List<Vector2> move, moveto;
        public bool moveonce;
        public GameObj2D objOnDestroy;
        public Vector2 objOnDestroyOffset;
        public bool additive;
        public bool useLabel;
        public SpriteFont labelFont;
        public string label;
        public TextJustify textJustify;

        public GameObj2D(CalnoNorGame game, string spr_tex)
        {
            // A non-animated texture is treated as a 1x1 frame grid, so the single frame is the
            // whole texture.
            InitializeWithTexture(game, spr_tex, false, 1, 1, 0, 0);
        }
        public GameObj2D(CalnoNorGame game, string spr_tex, int animFramesX, int animFramesY, int animReps, int animFrameSkip)
        {
            InitializeWithTexture(game, spr_tex, true, animFramesX, animFramesY, animReps, animFrameSkip);
        }
        public GameObj2D(CalnoNorGame game, ParticleEmitter2D particleEmitter)
        {
            InitializeWithParticle(game, particleEmitter);
        }
        public GameObj2D(CalnoNorGame game, SpriteFont labelFont, TextJustify textJustify, string label)
        {
            InitializeWithLabel(game, labelFont, textJustify, label);
        }
        public void Initialize(CalnoNorGame game)
        {
            calnoNor = game;
            hitPoint = new List<Vector2>();
            move = new List<Vector2>();
            moveto = new List<Vector2>();
            collisionType = CollisionType2D.square;
            collisionAffects = CollisionAffects.nonPlayerOnly;
            layerdepth = 0.5f;
            defaultHealth = 100;
        }
        public void InitializeWithTexture(CalnoNorGame game, string spr_tex, bool animated, int animFramesX, int animFramesY, int animReps, int animFrameSkip)
        {
            Initialize(game);
            Texture2D loadedtex;
            loadedtex = game.Content.Load<Texture2D>(spr_tex);
            name = spr_tex;
            tex = new List<Texture2D>();
            tex.Add(loadedtex);

            this.animated = animated;
            this.animReps = animReps;
            this.animFrameSkip = animFrameSkip;
            this.animFrames = new Vector2(animFramesX, animFramesY);
            // This is integer division. A 256-wide sheet with 4 columns gives 64-texel frames, and
            // any leftover texels are dropped.
            textureSize = new Vector2(loadedtex.Width / animFramesX, loadedtex.Height / animFramesY);
            // Converts texels to the logical units used for positions and collision.
            size = textureSize * calnoNor.screenScalerTextureToLogical;
            halfSize = new Vector2(size.X * 0.5f, size.Y * 0.5f);
            randomstartframe = false;
            layerdepth = 0.5f;
            useParticleEmitter = false;
            useTexture = true;
        }
        public void InitializeWithParticle(CalnoNorGame game, ParticleEmitter2D particleEmitter)
        {
            Initialize(game);
            // Only size comes from the emitter; textureSize and halfSize keep their defaults.
            size = particleEmitter.maxEmitterSize;
            addParticleEmitter(particleEmitter);
            useParticleEmitter = true;
            useTexture = false;
            additive = particleEmitter.additive;
        }
        public void InitializeWithLabel(CalnoNorGame game, SpriteFont labelFont, TextJustify textJustify, string label)
        {
            Initialize(game);
            this.labelFont = labelFont;
            this.textJustify = textJustify;
            // A null label becomes an empty string, so MeasureString and DrawString always receive
            // a string.
            this.label = label == null ? "" : label;

            useTexture = false;
            useLabel = true;
            useParticleEmitter = false;
            // Labels are marked with CollisionType2D.none, replacing the square default that
            // Initialize set.
            collisionType = CollisionType2D.none;
        }
        public void addTexture(CalnoNorGame game, string texname, bool randomstarttexture)
        {
            // The flag belongs to the whole object, so the most recent call decides it. The tex
            // list is created only by InitializeWithTexture.
            this.randomstarttexture = randomstarttexture;
            tex.Add(game.Content.Load<Texture2D>(texname));
        }
        public void addTexture(CalnoNorGame game, string texname)
        {
            // Keeps the current randomstarttexture setting.
            addTexture(game, texname, randomstarttexture);
        }
        public void addParticleEmitter(ParticleEmitter2D particleEmitter)
        {
            if (this.particleEmitter == null) { this.particleEmitter = new List<ParticleEmitter2D>(); }
            // Stores a new ParticleEmitter2D built from the given one, not the given instance.
            this.particleEmitter.Add(new ParticleEmitter2D(calnoNor, particleEmitter));
            useParticleEmitter = true;
        }
        public void setHitPoints(int[] h)
        {
            // The array holds flat x,y pairs, so its length must be even. For example, {3,5,10,12}
            // adds (3,5) and (10,12).
            for (int e = 0; e < h.Length; e += 2)
            {
                hitPoint.Add(new Vector2(h[e], h[e + 1]));
            }
        }
        public bool collidedPrecise(Vector2 pos, Vector2 otherElPos, Vector2 otherElSize)
        {
            // For textured objects, six points of the other element's box are probed: the four
            // corners and the midpoints of its left and right edges. Other objects fall back to
            // the box test.
            if (useTexture)
            {
                List<Vector2> hp = new List<Vector2>();
                Vector2 otherHalfSize = otherElSize * 0.5f;
                hp.Add(new Vector2(0, 0));
                // Using size minus one keeps the far corners inside the other box.
                hp.Add(otherElSize - Vector2.One);
                hp.Add(new Vector2(0, otherElSize.Y - 1));
                hp.Add(new Vector2(otherElSize.X - 1, 0));
                hp.Add(new Vector2(0, otherHalfSize.Y));  // centerleft
                hp.Add(new Vector2(otherElSize.X - 1, otherHalfSize.Y)); // centerright
                return collidedPrecise(pos, otherElPos, otherElSize, hp);
            }
            return collidedSquare(pos, otherElPos, otherElSize);
        }
        public bool collidedPrecise(Vector2 pos, Vector2 otherElPos, Vector2 otherElSize, List<Vector2> hp)
        {
            bool col = false;
            float x, y;
            Vector2 relativePos;

            // The cheap box test runs first, so texels are read only when the boxes overlap.
            if (collidedSquare(pos, otherElPos, otherElSize))
            {
                for (int e = 0; e < hp.Count; e++)
                {
                    // global coordinates
                    x = hp[e].X + otherElPos.X;
                    y = hp[e].Y + otherElPos.Y;
                    // this texture's texel coordinates
                    relativePos = (hp[e] + otherElPos - pos) / calnoNor.screenScalerTextureToLogical;
                    // The comparisons are strict, so a probe lying exactly on this object's edge
                    // is skipped.
                    if (x > pos.X && x < pos.X + size.X && y > pos.Y && y < pos.Y + size.Y)
                    {
                        Color[] color = new Color[1];
                        // Reads one texel of tex[0]. Dividing the logical offset by
                        // screenScalerTextureToLogical turns it into texel coordinates; with a
                        // scaler of 1, a point 10 right of and 4 below pos reads texel (10,4).
                        tex[0].GetData<Color>(0, new Rectangle((int)relativePos.X, (int)relativePos.Y, 1, 1), color, 0, 1);
                        // Any probe landing on a texel with nonzero alpha counts as a hit, and the
                        // loop still checks the remaining probes.
                        if (color[0].A > 0)
                        {
                            col = true;
                        }
                    }
                }
            }
            return col;
        }
        public bool collidedSquare(Vector2 pos, Vector2 otherElPos, Vector2 otherElSize)
        {
            // Axis-aligned overlap with strict inequalities, so boxes that only touch do not
            // collide. For example, this object at x 0 with width 10 against another at x 10 gives
            // 10 > 10, which is false.
            return (pos.X + size.X > otherElPos.X &&
                    pos.X < otherElPos.X + otherElSize.X &&
                    pos.Y + size.Y > otherElPos.Y &&
                    pos.Y < otherElPos.Y + otherElSize.Y);
        }

        public virtual void addMove(float mx, float my) { move.Add(new Vector2(mx, my)); }
        public virtual void addMoveTo(float mx, float my) { moveto.Add(new Vector2(mx, my)); }

        public virtual void Update(GameElement2D el)
        {
        }
        
        public void Dispose()
        {
        }
        public void Draw(SpriteBatch spriteBatch, GameElement2D el, Vector2 pos, Vector2 cam)
        {
            // The position relative to the camera, in logical screen units.
            Vector2 vpos = pos - cam;
            Vector2 o = vpos + size;
            // Skips drawing when the object lies entirely outside the 1280x720 logical screen.
            if (vpos.X > 1280) { return; }
            if (vpos.Y > 720) { return; }
            if (o.X < 0) { return; }
            if (o.Y < 0) { return; }

            if (useTexture)
            {
                if (el.animated)
                {
                    // The source rectangle selects the current frame. Frame (2,1) with 64x64
                    // frames starts at texel (128,64).
                    spriteBatch.Draw(tex[el.texNum], calnoNor.screenRectangle(vpos + halfSize, size),
                        new Rectangle((int)(el.animFrame.X * textureSize.X),
                            (int)(el.animFrame.Y * textureSize.Y), (int)textureSize.X, (int)textureSize.Y),
                        el.color,
                        el.rot, halfSize,
                        SpriteEffects.None, layerdepth); }
                else {
                    // Without animation, the frame-sized region at the texture's top-left is
                    // drawn.
                    spriteBatch.Draw(tex[el.texNum], calnoNor.screenRectangle(vpos + halfSize, size), new Rectangle(0, 0, (int)textureSize.X, (int)textureSize.Y), el.color, el.rot, halfSize, SpriteEffects.None, layerdepth); }
            }
            else if (useLabel)
            {
                switch (textJustify)
                {
                    case TextJustify.left:
                        {
                            // The position is scaled to physical pixels, and the font scale uses
                            // only the X factor.
                            spriteBatch.DrawString(labelFont, label, vpos * calnoNor.screenScalerLogicalToPhysical, el.color, 0,
                                    Vector2.Zero, calnoNor.screenScalerLogicalToPhysical.X, SpriteEffects.None, 0);
                            break;
                        }
                    case TextJustify.center:
                        {
                            // Half the unscaled measured width is subtracted in logical units
                            // before scaling, so the text is centered on vpos.X.
                            spriteBatch.DrawString(labelFont, label, new Vector2(
                                (vpos.X - labelFont.MeasureString(label).X * 0.5f) * calnoNor.screenScalerLogicalToPhysical.X,
                                vpos.Y * calnoNor.screenScalerLogicalToPhysical.Y), el.color, 0,
                                Vector2.Zero, calnoNor.screenScalerLogicalToPhysical.X, SpriteEffects.None, 0);
                            break;
                        }
                    case TextJustify.right:
                        {
                            // The full measured width is subtracted, so the text ends at vpos.X.
                            spriteBatch.DrawString(labelFont, label, new Vector2(
                                (vpos.X - labelFont.MeasureString(label).X) * calnoNor.screenScalerLogicalToPhysical.X,
                                vpos.Y * calnoNor.screenScalerLogicalToPhysical.Y), el.color, 0,
                                Vector2.Zero, calnoNor.screenScalerLogicalToPhysical.X, SpriteEffects.None, 0);
                            break;
                        }
                }
            }
        }
    }
}
