/*
 * Builds the difficulty menu as a small platform level with one portal per difficulty and a
 * question-mark marker next to each one. The markers are non-solid and report collision results
 * -145 to -150. Draw turns the player's current result into a difficulty index, and while the
 * result stays in that range a fading popup lists that difficulty's seven settings. Once the
 * player moves off, the popup fades out and is then dropped, so the next touch starts a new
 * fade-in. Update leaves the menu through the Main Menu result as soon as the player's name has
 * changed.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Media;
using BelvoMex;
using BelvoMex.Game2D.Platformer;

namespace DalneLor {
    class DifficultyMenu : PlatformerMenu {
        //DifficultyPopup
        private String[] fireModeString, safetyNetString, vanishingPlatformString,
            shockwaveString, damageString, shipSpeedString, healthRegenerationString;
        private Texture2D difficultyStringPopupBak;
        /// <summary>
        /// This is null whenever no popup is showing or the last one has finished fading out.
        /// drawDifficultyPopup creates it on first use.
        /// </summary>
        private FadingPanel popup;

        public DifficultyMenu(CalnoNorGame game)
            : base(game) {
                difficultyStringPopupBak = game.Content.Load<Texture2D>("MenuScreen\\bg_difficultyStringPopup");
                Obj("WorldElements\\ani_block_white5", 1, 20, 1, 2);
                PlatEl(-5, 5, -5, 10, 30, 5, 30, 10);
                Obj("WorldElements\\ani_block_white4", 1, 20, 1, 2);
                PlatEl(new int[] { 0, 10, 26, 10 });
                Obj("WorldElements\\ani_block_white10", 1, 20, 1, 2);
                PlatEl(-5, 0, 5, 0, 15, 0, 25, 0, 0, 5, 20, 5, 10, 10);
                // The last argument is the collision result the portal reports. Main Menu's -33 is
                // the same value that Update forces when the name changes.
                addPortal(6, 2, "Easy", -8);
                addPortal(3, 7, "Normal", -9);
                addPortal(0, 12, "Hard", -10);
                addPortal(25, 7, "Precision", -11);
                addPortal(28, 12, "Expert", -12);
                addPortal(14, 12, "Insane", -13);
                addPortal(22, 2, "Main Menu", -33);

                // Each marker block below follows the same steps: load a non-solid question mark
                // with its own result, place it, then lower it by half a grid cell. Results run
                // from -145 for Easy's marker to -150 for Insane's, which matches the range that
                // Draw checks.
                Obj("MenuScreen\\spr_questionMark");
                obj[objs - 1].collisionType = CollisionType2D.NONSOLID;
                obj[objs - 1].colResult = -145;
                PlatEl(9, 2);
                el[els - 1].pos.Y += gridSize.Y * 0.5f;
                Obj("MenuScreen\\spr_questionMark");
                obj[objs - 1].collisionType = CollisionType2D.NONSOLID;
                obj[objs - 1].colResult = -146;
                PlatEl(6, 7);
                el[els - 1].pos.Y += gridSize.Y * 0.5f;
                Obj("MenuScreen\\spr_questionMark");
                obj[objs - 1].collisionType = CollisionType2D.NONSOLID;
                obj[objs - 1].colResult = -147;
                PlatEl(3, 12);
                el[els - 1].pos.Y += gridSize.Y * 0.5f;
                Obj("MenuScreen\\spr_questionMark");
                obj[objs - 1].collisionType = CollisionType2D.NONSOLID;
                obj[objs - 1].colResult = -148;
                PlatEl(23, 7);
                el[els - 1].pos.Y += gridSize.Y * 0.5f;
                Obj("MenuScreen\\spr_questionMark");
                obj[objs - 1].collisionType = CollisionType2D.NONSOLID;
                obj[objs - 1].colResult = -149;
                PlatEl(26, 12);
                el[els - 1].pos.Y += gridSize.Y * 0.5f;
                Obj("MenuScreen\\spr_questionMark");
                obj[objs - 1].collisionType = CollisionType2D.NONSOLID;
                obj[objs - 1].colResult = -150;
                PlatEl(17, 12);
                el[els - 1].pos.Y += gridSize.Y * 0.5f;
                // No new Obj is loaded, so this element reuses the last question-mark object and
                // also reports -150. This puts an Insane marker at 12 and at 17, one on each side
                // of its portal at 14.
                PlatEl(12, 12);
                el[els - 1].pos.Y += gridSize.Y * 0.5f;

                fireModeString = new String[] { "Rapid Fire Mode", "Precision Fire Mode" };
                safetyNetString = new String[] { "All Safety Net Platforms",
                    "Some Safety Net Platforms", "No Safety Net Platforms" };
                vanishingPlatformString = new String[] { "No Vanishing Platforms",
                    "Vanishing Platforms Enabled" };
                shockwaveString = new String[] { "Shockwave Weapon Enabled", "No Shockwave Weapon" };
                damageString = new String[] { "Hazards Cause Minimal Damage",
                    "Hazards Cause Normal Damage", "Hazards Cause High Damage" };
                shipSpeedString = new String[] { "Slow Attacking Ship Speed",
                    "Normal Attacking Ship Speed" };
                healthRegenerationString = new String[] { "Health Regenerates 100% After Level",
                    "Health Regenerates 66% After Level", "Health Regenerates 33% After Level" };
        }

        public override void Update(GameTime gameTime) {
            // The Exiting and Exited checks stop Exit from being called again on later frames.
            if (!Exiting && !Exited && calnoNor.player[0].nameIsChanged) {
                playerColResult = -33;
                Exit();
            }
            base.Update(gameTime);
        }

        private void drawDifficultyPopup(int diff) {
            // The first call only creates the panel and draws nothing that frame. The strings
            // appear from the next frame on.
            if (popup == null) {
                popup = new FadingPanel(calnoNor, difficultyStringPopupBak, 415, 170, 455, 255,
                    0.20f, 0.10f, new Vector2(0, -5));
                return;
            } else {
                popup.Draw(true);
            }
            
            // Each code array picks labels in this order: fire mode, safety net, vanishing
            // platforms, shockwave, damage, ship speed and health regeneration. Any diff outside 0
            // to 5 draws only the panel.
            switch (diff) {
                default:
                    break;
                case 0:
                    drawDifficultyStrings("Easy", new int[]{ 0, 0, 0, 0, 0, 0, 0 });
                    break;
                case 1:
                    drawDifficultyStrings("Normal", new int[]{ 0, 1, 1, 0, 1, 1, 1 });
                    break;
                case 2:
                    drawDifficultyStrings("Hard", new int[]{ 0, 2, 1, 1, 2, 1, 2 });
                    break;
                case 3:
                    drawDifficultyStrings("Precision", new int[]{ 1, 0, 0, 0, 0, 0, 0 });
                    break;
                case 4:
                    drawDifficultyStrings("Expert", new int[]{ 1, 1, 1, 0, 1, 1, 1 });
                    break;
                case 5:
                    drawDifficultyStrings("Insane", new int[]{ 1, 2, 1, 1, 2, 1, 2 });
                    break;
            }
        }

        private void drawDifficultyStrings(string diffString, int[] stringNum) {
            // Each line uses the panel's current slide offset and fade alpha, so the text moves
            // and fades with it. The title is followed by a 32-pixel gap, then each setting is 27
            // pixels below the last, all centred at x 640.
            int strY = 180 + (int)popup.moveOffsetCurrent.Y;
            centerString(calnoNor.gameFont[0], "Difficulty Level: " + diffString, new Vector2(640, strY), Color.White * popup.alpha);
            strY += 32;
            centerString(calnoNor.gameFont[0], fireModeString[stringNum[0]], new Vector2(640, strY), Color.White * popup.alpha);
            strY += 27;
            centerString(calnoNor.gameFont[0], safetyNetString[stringNum[1]], new Vector2(640, strY), Color.White * popup.alpha);
            strY += 27;
            centerString(calnoNor.gameFont[0], vanishingPlatformString[stringNum[2]], new Vector2(640, strY), Color.White * popup.alpha);
            strY += 27;
            centerString(calnoNor.gameFont[0], shockwaveString[stringNum[3]], new Vector2(640, strY), Color.White * popup.alpha);
            strY += 27;
            centerString(calnoNor.gameFont[0], damageString[stringNum[4]], new Vector2(640, strY), Color.White * popup.alpha);
            strY += 27;
            centerString(calnoNor.gameFont[0], shipSpeedString[stringNum[5]], new Vector2(640, strY), Color.White * popup.alpha);
            strY += 27;
            centerString(calnoNor.gameFont[0], healthRegenerationString[stringNum[6]], new Vector2(640, strY), Color.White * popup.alpha);
            strY += 27;
        }

        public override void Draw(GameTime gameTime) {
            base.Draw(gameTime);
            // Results -145 to -150 map to indices 0 to 5. For example, -147 gives 147 - 145 = 2,
            // which is Hard.
            if (playerColResult > -151 && playerColResult < -144) {
                drawDifficultyPopup(-playerColResult - 145);
            } else if (popup != null) {
                // The panel keeps fading out until it reports Exited, and is then dropped so that
                // a later touch creates a new one.
                if (popup.Exited) {
                    popup = null;
                } else {
                    popup.DrawOut(true);
                }
            }
        }
    }
}
