/*
 * Draws the player's gamer picture, name and score, plus a "+N" popup for the latest gain.
 * addScore adds to the player's score and restarts the popup; Update slides it left one pixel and
 * fades it by 0.02 per frame, hiding it after about 50 frames.
 */
using BelvoMex;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Media;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework;

namespace DalneLor
{
    public class ScoreDisplay : XDrawableGameComponent
    {
        private AddedScore addedScore;
        private int scoreLoc;
        private Color gamerColor;

        public ScoreDisplay(CalnoNorGame game)
            : base(game)
        {
            addedScore = new AddedScore();
            // 60% white, so the gamer picture is drawn semi-transparent.
            gamerColor = Color.White * 0.6f;
            // Logical x of the name and score; the picture and popup are placed relative to it.
            scoreLoc = 800;
        }

        /// <summary>
        /// A new gain replaces any popup still showing rather than adding to it.
        /// </summary>
        public void addScore(int scoreToAdd)
        {
            calnoNor.player[0].score += scoreToAdd;
            addedScore.score = scoreToAdd;
            addedScore.alpha = 1.0f;
            addedScore.offset = 0;
            addedScore.visible = true;
        }

        public override sealed void Update(GameTime gameTime)
        {
            if (addedScore.visible)
            {
                addedScore.offset -= 1;
                addedScore.alpha -= 0.02f;
                if (addedScore.alpha <= 0)
                {
                    addedScore.visible = false;
                }
            }
            base.Update(gameTime);
        }

        public override sealed void Draw(GameTime gameTime)
        {
            calnoNor.alphaBatch.Draw(calnoNor.player[0].gamerPicture, calnoNor.screenRectangle(new Vector2(scoreLoc - 100, 50), calnoNor.player[0].gamerPicture), gamerColor);
            calnoNor.alphaBatch.DrawString(calnoNor.gameFont[0], calnoNor.player[0].GamerName, new Vector2(scoreLoc, 50) * calnoNor.screenScalerLogicalToPhysical, Color.White, 0, Vector2.Zero, calnoNor.screenScalerLogicalToPhysical.X, 0, 0);
            // The score line is hidden while the score is zero or below.
            if (calnoNor.player[0].score > 0)
            {
                calnoNor.alphaBatch.DrawString(calnoNor.gameFont[0], "SCORE: " + calnoNor.player[0].score, new Vector2(scoreLoc, 81) * calnoNor.screenScalerLogicalToPhysical, Color.Yellow, 0, Vector2.Zero, calnoNor.screenScalerLogicalToPhysical.X, 0, 0);
            }
            // The popup starts at x = 750, 50 left of scoreLoc, and drifts further left as offset
            // falls; it is drawn every frame without checking the visible flag.
            calnoNor.alphaBatch.DrawString(calnoNor.gameFont[0], "+" + addedScore.score, new Vector2(scoreLoc - 50 + addedScore.offset, 81) * calnoNor.screenScalerLogicalToPhysical, Color.White * addedScore.alpha, 0, Vector2.Zero, calnoNor.screenScalerLogicalToPhysical.X, 0, 0);

            base.Draw(gameTime);
        }


    }
}
