/*
 * Builds a practice hub as a small platform level whose portals lead to each level. It marks
 * locked and beaten levels with overlay objects and shows a popup explaining a lock while the
 * player touches a locked portal. The constructor places platforms and portals, calling
 * processLevelStatus after each level portal to adjust its collision code. Draw turns that code
 * back into an index into lockedString.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.GamerServices;
using BelvoMex;
using BelvoMex.Game2D;
using BelvoMex.Game2D.Platformer;

namespace DalneLor
{
    public class PracticeLevelsMenu : PlatformerMenu
    {
        GameObj2D lockedObj;
        GameObj2D beatenObj;
        Texture2D lockedPopupBak;
        FadingPanel popup;
        string[][] lockedString;

        public PracticeLevelsMenu(CalnoNorGame game)
            : base(game)
        {
            // Settings must be loaded before processLevelStatus reads the unlocked and beaten
            // arrays.
            IxDrake.loadPlayerSettings();

            lockedPopupBak = game.Content.Load<Texture2D>("MenuScreen\\bg_difficultyStringPopup");

            lockedObj = new GameObj2D(game, "MenuScreen\\locked");
            lockedObj.collisionType = CollisionType2D.noneCollisionScanResult;
            beatenObj = new GameObj2D(game, "MenuScreen\\beaten");
            beatenObj.collisionType = CollisionType2D.noneCollisionScanResult;

            Obj("WorldElements\\ani_block_white10", 1, 20, 1, 2);
            PlatEl(new int[]{-5, 0,
            5, 0,
            15, 0,
            25, 0,
            0, 5,
            20, 5,
            10, 10,
            10, 15});
           
            Obj("WorldElements\\ani_block_white5", 1, 20, 1, 2);
            PlatEl(new int[]{-5, 5,
            -5, 10,
            -5, 15,
            30, 5,
            30, 10,
            30, 15});
            
            Obj("WorldElements\\ani_block_white4", 1, 20, 1, 2);
            PlatEl(new int[]{0, 10,
            3, 10,
            0, 15,
            26, 10,
            23, 10,
            26, 15,
            13, 20});

            // Level numbers passed to processLevelStatus: 1 to 3 are trial levels, 4 to 6 are
            // Levels 1 to 3, 7 to 9 are Levels 4 to 6, and 10 is the boss. Main Menu gets none.
            addPortal(7, 2, "Trial Level 1", -35);
            processLevelStatus(1, 7, 2);

            addPortal(5, 7, "Trial Level 2", -36);
            processLevelStatus(2, 5, 7);
            addPortal(3, 12, "Level 1", -38);
            processLevelStatus(4, 3, 12);
            addPortal(21, 2, "Main Menu", -33);
            
            addPortal(23, 7, "Trial Level 3", -37);
            processLevelStatus(3, 23, 7);
            addPortal(25, 12, "Level 3", -40);
            processLevelStatus(6, 25, 12);
            addPortal(14, 12, "Level 2", -39);
            processLevelStatus(5, 14, 12);
            
            addPortal(1, 17, "Level 4", -41);
            processLevelStatus(7, 1, 17);
            addPortal(14, 17, "Level 5", -42);
            processLevelStatus(8, 14, 17);
            addPortal(27, 17, "Level 6", -43);
            processLevelStatus(9, 27, 17);
            
            addPortal(14, 22, "Boss Level", -44);
            processLevelStatus(10, 14, 22);

            // Indices match the lock codes: 0 to 3 for Level 4, Level 5, Level 6 and the boss, and
            // 4 for trial mode.
            lockedString = new string[5][];
            lockedString[0] = new string[] { "LEVEL IS LOCKED",
            "To unlock level 4, complete 3",
            "levels (or get past level 3 in a mission)" };
            lockedString[1] = new string[] { "LEVEL IS LOCKED",
            "To unlock level 5, complete 5",
            "levels (or get past level 4 in a mission)" };
            lockedString[2] = new string[] { "LEVEL IS LOCKED",
            "To unlock level 6, complete 7",
            "levels (or get past level 5 in a mission)" };
            lockedString[3] = new string[] { "LEVEL IS LOCKED",
            "To unlock boss level, complete 9",
            "levels (or get past level 6 in a mission)" };
            lockedString[4] = new string[] { "LEVEL IS LOCKED",
            "Not available in trial mode.",
            "Purchase full game to unlock."};
        }

        /// <summary>
        /// Works on el[els - 2], so it must be called right after the addPortal for the same level.
        /// </summary>
        void processLevelStatus(int levelNum, int x, int y)
        {
			// The trial lock replaces the code with -245 and returns early, so a trial-locked
			// portal never gets a beaten overlay.
			if (Guide.IsTrialMode && levelNum > 3)
			{
				el[els - 2].gameObj2D.colResult = -245;// trial mode lock
				PlatEl(lockedObj, x, y);
				// Overlays are placed at the portal's cell and nudged by half a grid cell.
				el[els - 1].pos += gridSize * 0.5f;
				return;
			}
			else
            if (levelNum > 6 && !IxDrake.savablePlayerSettings.levelUnlocked[levelNum - 7])
            {
                el[els - 2].gameObj2D.colResult -= 200; // lock
                PlatEl(lockedObj, x, y);
                el[els - 1].pos += gridSize * 0.5f;
            }
            // The beaten overlay is added regardless of the unlock lock, so a level can show both.
            if (IxDrake.savablePlayerSettings.levelHasBeenBeaten[levelNum - 1])
            {
                PlatEl(beatenObj, x, y);
                el[els - 1].pos += gridSize * 0.5f;
            }
        }

        void drawLockedPopup(int levelNum0)
        {
            // The first call only creates the panel; text appears from the next frame on.
            if (popup == null)
                popup = new FadingPanel(calnoNor, lockedPopupBak, 415, 170, 455, 255,
                            0.2f, 0.1f, new Vector2(0f, -5f));
            else
            {
                popup.Draw(true);
                // Lines sit at 195, 285 and 345 plus the panel's current vertical offset, all
                // faded with the panel's alpha.
                int yPos = 195 + (int)popup.moveOffsetCurrent.Y;
                centerString(calnoNor.gameFont[0],
                        lockedString[levelNum0][0],
                        new Vector2(640, yPos), Color.White * popup.alpha);
                yPos += 90;
                centerString(calnoNor.gameFont[0],
                    lockedString[levelNum0][1],
                    new Vector2(640, yPos), Color.White * popup.alpha);
                yPos += 60;
                centerString(calnoNor.gameFont[0],
                        lockedString[levelNum0][2],
                        new Vector2(640, yPos), Color.White * popup.alpha);
                yPos += 60;
            }
        }

        public override void Draw(Microsoft.Xna.Framework.GameTime gameTime)
        {
            base.Draw(gameTime);

            // Codes -241 to -245 mean a locked portal: -playerColResult - 241 maps -241 to 0 and
            // -245 to 4.
            if (playerColResult > -246 && playerColResult < -240)
                drawLockedPopup(-playerColResult - 241);
            else if (popup != null)
            {   if (popup.Exited) popup = null;
                else popup.DrawOut(true);
            }
        }
    }
}
