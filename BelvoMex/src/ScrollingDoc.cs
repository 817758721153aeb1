/*
 * Game component that shows a tall document in a framed window: a background panel, the document's
 * textures stacked vertically, and a foreground panel drawn over them. The left stick scrolls
 * currentloc, which is kept between zero and maxloc. Pressing B or Cancel starts the exit, closing
 * both expanding panels, and the component itself exits once the background reports Exited. The
 * document is either one texture or a series loaded by name with suffixes 0, 1, 2 and so on until
 * loading fails.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using BelvoMex.Game2D;

using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace BelvoMex
{
    public class ScrollingDoc : XDrawableGameComponent
    {
        /// <summary>
        /// Pixels moved per frame at full stick deflection.
        /// </summary>
        Vector2 scrollSpeed;

        Vector2 locationOfDocFrame;
        Vector2 sizeOfDocFrame;
        Vector2 locationOfDocToDisplay;
        Vector2 sizeOfDocToDisplay;
        Vector2 actualSizeOfFullDocTexture;
        Rectangle locationAndSizeOfDocToDisplay;

        /// <summary>
        /// Top-left offset of each texture within the combined document, kept parallel to
        /// docTexture.
        /// </summary>
        List<Vector2> docTextureOffset;

        Texture2D bgtex, fgtex;

        ExpandingPanel bg;
        ExpandingPanel fg;

        List<Texture2D> docTexture;

        /// <summary>
        /// Top-left of the visible window in document coordinates; maxloc is the largest value it
        /// may take.
        /// </summary>
        Vector2 currentloc;
        Vector2 maxloc;

        public ScrollingDoc(CalnoNorGame game, Vector2 locationOfDocFrame, string bg_texture, string fg_texture, string doc_texture) : base(game)
        {
            this.Initialize(game, locationOfDocFrame, bg_texture, fg_texture, doc_texture, false);
        }
        public ScrollingDoc(CalnoNorGame game, Vector2 locationOfDocFrame, string bg_texture, string fg_texture, string doc_texture, bool multipleTextures) : base(game)
        {
            this.Initialize(game, locationOfDocFrame, bg_texture, fg_texture, doc_texture, multipleTextures);
        }


        public void Initialize(CalnoNorGame game, Vector2 locationOfDocFrame, string bg_texture, string fg_texture, string doc_texture, bool multipleTextures)
        {
            scrollSpeed = new Vector2(10, 10);

            docTexture = new List<Texture2D>();
            docTextureOffset = new List<Vector2>();

            bgtex = Game.Content.Load<Texture2D>(bg_texture);
            fgtex = Game.Content.Load<Texture2D>(fg_texture);

            if (multipleTextures)
            {
                adddocTextures(doc_texture);
            }
            else
            {
                adddocTexture(doc_texture);
            }
            
            this.locationOfDocFrame = locationOfDocFrame;
            this.sizeOfDocFrame = new Vector2(bgtex.Width, bgtex.Height);
            this.actualSizeOfFullDocTexture = new Vector2(docTexture[0].Width, docTexture[0].Height);
            

            // A zero location centres the frame on a 1280x720 screen: an 800x400 background gives
            // (240,160).
            if (locationOfDocFrame == Vector2.Zero)
                this.locationOfDocFrame = new Vector2((1280 - sizeOfDocFrame.X) / 2, (720 - sizeOfDocFrame.Y) / 2);

            bg = new ExpandingPanel(calnoNor, bgtex,
                this.locationOfDocFrame.X, this.locationOfDocFrame.Y, sizeOfDocFrame.X, sizeOfDocFrame.Y,
                0.1f, 0.05f);
            fg = new ExpandingPanel(calnoNor, fgtex,
                this.locationOfDocFrame.X, this.locationOfDocFrame.Y, sizeOfDocFrame.X, sizeOfDocFrame.Y,
                0.1f, 0.05f);

            // By default the visible area fills the whole frame; a later setFrameSize call can
            // make it smaller, still centred.
            setFrameSize(sizeOfDocFrame);

            this.Reset();
        }

        public void setFrameSize(Vector2 sizeOfDocToDisplay)
        {
            // Centres the visible area in the frame: a 600x300 area in an 800x400 frame at
            // (240,160) starts at (340,210).
            locationOfDocToDisplay = (sizeOfDocFrame - sizeOfDocToDisplay) / 2 + locationOfDocFrame;

            // Bottom-right corner of the last texture. With two 600x500 textures this is (0,500) +
            // (600,500) = (600,1000), and after subtracting a 600x300 view maxloc is (0,700). The
            // width is taken from the last texture only.
            maxloc = docTextureOffset[docTextureOffset.Count - 1] + new Vector2(docTexture[docTexture.Count - 1].Width, docTexture[docTexture.Count - 1].Height);
            maxloc -= sizeOfDocToDisplay;
            this.sizeOfDocToDisplay = sizeOfDocToDisplay;
            // When the document is smaller than the view, maxloc is negative. The upper clamp runs
            // after the lower one, so currentloc ends at that negative maxloc.
            CheckBorders();

            this.locationAndSizeOfDocToDisplay = new Rectangle((int)this.locationOfDocToDisplay.X, (int)this.locationOfDocToDisplay.Y, (int)this.sizeOfDocToDisplay.X, (int)this.sizeOfDocToDisplay.Y);
        }

        /// <summary>
        /// Resets the location of ScrollingDoc to the top left of the frame.
        /// </summary>
        public void Reset()
        {
            currentloc = Vector2.Zero;
        }

        public void CheckBorders()
        {
            if (currentloc.X < 0)
                currentloc.X = 0;
            if (currentloc.Y < 0)
                currentloc.Y = 0;

            if (currentloc.X > maxloc.X)
                currentloc.X = maxloc.X;
            if (currentloc.Y > maxloc.Y)
                currentloc.Y = maxloc.Y;
        }

        public override void Update(GameTime gameTime)
        {
            // While exiting, input is ignored and base.Update is not called until the background
            // panel has finished closing.
            if (Exiting)
            {
                if (bg.Exited)
                {         
                    base.Exit();
                }
            }
            else
            {
                GpadState gps = calnoNor.player[0].gpad.GetState();

                // Stick Y is negated so pushing up scrolls toward the top; full deflection moves
                // 10 pixels a frame.
                currentloc += scrollSpeed * new Vector2(gps.ThumbStickLeft.X, -gps.ThumbStickLeft.Y);


                if (gps.B == ButtonState.Pressed || gps.Cancel == ButtonState.Pressed)
                {
                    if (!Exiting)
                    {
                        Exit();
                    }
                }

                CheckBorders();

                base.Update(gameTime);
            }
        }

        /// <summary>
        /// Each texture starts where the previous one ends. When this runs, the offset list is one
        /// entry shorter, so docTexture[docTextureOffset.Count-1] is the previous texture. Heights
        /// 500, 300 and 200 give offsets (0,0), (0,500) and (0,800).
        /// </summary>
        public void adddocTexture(Texture2D tex)
        {
            docTexture.Add(tex);
            if (docTexture.Count == 1)
            {
                docTextureOffset.Add(new Vector2(0, 0));
            }
            else
            {
                docTextureOffset.Add(docTextureOffset[docTextureOffset.Count-1] + new Vector2(0, docTexture[docTextureOffset.Count-1].Height));
                
            }

            
        }

        public void adddocTexture(string texName)
        {
            adddocTexture(Game.Content.Load<Texture2D>(texName));                
        }

        public void adddocTextures(Texture2D[] texArray)
        {
            foreach (Texture2D tex in texArray)
            {
                adddocTexture(tex);
            }
        }

        public void adddocTextures(string[] texNameArray)
        {
            foreach (string texName in texNameArray)
            {
                adddocTexture(texName);
            }
        }

        /// <summary>
        /// Loads texName0, texName1 and so on until Content.Load throws, and the catch ends the
        /// loop quietly. If texName0 itself fails, nothing is added and Initialize's docTexture[0]
        /// then throws.
        /// </summary>
        public void adddocTextures(string texName)
        {
            try
            {
                for (int i = 0; ; i++)
                {
                    adddocTexture(texName + i);
                }
            }
            catch
            {

            }
        }


        /// <summary>
        /// Only starts the panels' closing; base.Exit runs later from Update once bg.Exited is
        /// true.
        /// </summary>
        public override void Exit()
        {
            Exiting = true;
            bg.Exit();
            fg.Exit();
        }

        public override void Draw(GameTime gameTime)
        {
            Rectangle r;

            bg.Draw();

            for (int i = 0; i < docTexture.Count; i++)
            {
                // The document is drawn only while bg.ready is true.
                if (bg.ready)
                {
                    r = locationAndSizeOfDocToDisplay;
                    // The visible window expressed in texture i's own coordinates.
                    Rectangle rcheck = new Rectangle((int)currentloc.X, (int)(currentloc.Y - docTextureOffset[i].Y), (int)sizeOfDocToDisplay.X, (int)sizeOfDocToDisplay.Y);
                    // Textures lying wholly above or below the window are skipped.
                    if ((rcheck.Bottom >= 0) && (rcheck.Top <= docTexture[i].Height))
                    {
                        // The window starts above this texture, so the overhang is trimmed from
                        // both destination and source. With currentloc.Y 450 and offset 500, Top
                        // is -50: r moves down 50 and both heights shrink by 50.
                        if (rcheck.Top < 0)
                        {
                            r.Y -= rcheck.Top;
                            r.Height += rcheck.Top;
                            rcheck.Height += rcheck.Top;
                            rcheck.Y = 0;
                        }
                        // Trims the part of the window that runs past this texture's bottom, in
                        // the same way.
                        if (rcheck.Bottom > docTexture[i].Height)
                        {
                            r.Height -= (rcheck.Bottom - docTexture[i].Height);
                            rcheck.Height -= (rcheck.Bottom - docTexture[i].Height);
                        }
                        calnoNor.alphaBatch.Draw(docTexture[i], calnoNor.screenRectangle(r), rcheck, Color.White);
                    }
                }
            }

            // The foreground is drawn last, over the document.
            fg.Draw();

            base.Draw(gameTime);
        }
    }
}
