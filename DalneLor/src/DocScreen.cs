/*
 * Full-screen scene that shows one scrolling document whose texture path is built from docName,
 * sized to an 800 by 550 frame, and closes itself once the document reports that it has exited.
 */
namespace DalneLor
{
    using Microsoft.Xna.Framework;
    using BelvoMex;

    public class DocScreen : Scene2D
    {
        private ScrollingDoc doc;

        public DocScreen(CalnoNorGame game, string docName, bool multipleTextures) : base(game, null)
        {
            this.doc = new ScrollingDoc(this.calnoNor, Vector2.Zero, "DocScreens\\bg_ScrollingDocBackground", "DocScreens\\bg_ScrollingDocForeground", "DocScreens\\bg_" + docName, multipleTextures);
            this.doc.setFrameSize(new Vector2(800f, 550f));
        }

        public override sealed void Update(GameTime gameTime)
        {
            this.doc.Update(gameTime);
            // Exit is called in the same Update in which the document sets Exited, before
            // base.Update runs.
            if (this.doc.Exited)
            {
                this.Exit();
            }
            base.Update(gameTime);
        }

        public override sealed void Draw(GameTime gameTime)
        {
            this.doc.Draw(gameTime);
            base.Draw(gameTime);
        }
    }
}
