using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using BelvoMex;
using DalneLor.Visualizations;

namespace DalneLor
{
    /// <summary>
    /// First trial level; the constructor lays out the whole stage, queuing enemy waves, platform
    /// rows, diamonds, power-ups, safety nets and the exit portal, then starts the music.
    /// </summary>
    public class Level_T1 : PlatformerLevelMaker
    {
        public Level_T1(CalnoNorGame game, int gameSlotNum, LoadScreen loadScreen)
            : base(game, gameSlotNum, loadScreen)
        {
            permanentVis = new Vis_bak(calnoNor, 1);
            levelNameString = "TRIAL LEVEL 1";

            // Each wave gets its own trailing id (34 to 37) and a starting offset (0, 16, 28, 43);
            // the offsets grow, so the waves are listed in the order the player climbs into them.
            enemyArmada.Add(new Armada_Patrollers(calnoNor, 0, 1, 0, cam, gridSize, shipGridSize, calnoNor.player[0].diff, calnoNor.rn, 34));
            enemyArmada.Add(new Armada_OuterPatroller(calnoNor, 0, 1, 16, cam, gridSize, shipGridSize, calnoNor.player[0].diff, calnoNor.rn, 35));
            enemyArmada.Add(new Armada_PatrollersZigzags(calnoNor, 0, 1, 28, cam, gridSize, shipGridSize, calnoNor.player[0].diff, calnoNor.rn, 36));
            enemyArmada.Add(new Armada_PatrollersArmorRow(calnoNor, 0, 1, 43, cam, gridSize, shipGridSize, calnoNor.player[0].diff, calnoNor.rn, 37));

            //-----------------------------------------------------
            //-------------BLOCK SPRITE SHEET 10, 1310 to 1410-----
            //-----------------------------------------------------
            Obj("WorldElements\\ani_block_red10", 1, 20, 1, 2);
            //row 0, above ground
            PlatEl(new int[] { -5, 0, 5, 0, 15, 0, 25, 0 });
            //row 1 thin island height 1
            PlatEl(new int[] { 0, 10, 50, 20, 10, 50, 10, 15, 0 }, 0);
            //row 2 3 blocks height 1 one at a higher level and at an amount of time
            PlatEl(new int[] { 0, 26, 0, 20, 26, 0 }, 1);
            //row 3 thin island height 2
            PlatEl(new int[] { 10, 31, 60, 0, 36, 20, 12, 41, 0 }, 2);
            //row 4 thin block, 1 small, 1 larger
            PlatEl(new int[] { 20, 51, 50, 10, 56, 25, 0, 61, 0 }, 3);

            //-----------------------------------------------------
            //-------------BLOCK SPRITE SHEET 5, 510 to 610--------
            //-----------------------------------------------------
            Obj("WorldElements\\ani_block_red5", 1, 20, 1, 2);
            //row 2 single block 2 levels height
            PlatEl(25, 36, 2, 20);
            //row 4 single block not as high, for safety
            PlatEl(15, 51, 3, 50);

            //-----------------------------------------------------
            //-------------BLOCK SPRITE SHEET 4, 410 to 510--------
            //-----------------------------------------------------
            Obj("WorldElements\\ani_block_red4", 1, 20, 1, 2);
            //row 2 single block
            PlatEl(11, 23, 1, 20);
            //row 4 long block height 3
            PlatEl(0, 51, 3, 50);

            //-----------------------------------------------------
            //-------------BLOCK SPRITE SHEET 3, 310 to 410--------
            //-----------------------------------------------------
            Obj("WorldElements\\ani_block_red3", 1, 20, 1, 2);
            //row 0, above ground for first elevator
            PlatEl(new int[] { 12, 5, 15, 5 });
            //row 1 disappearing, moving
            PlatEl(new int[] { 0, 15, 0, 3, 15, 0, 24, 15, 0, 27, 15, 0 }, 0);
            //row 2 rising up elevator
            PlatEl(new int[] { 18, 20, 50, 21, 20, 50 }, 1);
            //row 4  moving left to right
            PlatEl(new int[] { 6, 46, 75, 9, 46, 75, 4, 51, 50 }, 3);


            //-----------------------------------------------------
            //----------PLATFORM DIAMONDS - DIAMOND CLASS (master batching)-----
            //-----------------------------------------------------

            //1) Row 1
            DiamondString("  d                d  ",
                4, 13, 0, 50);
            // Continuation lines leave out the two position arguments, so they appear to carry on
            // under the pattern started by the four-argument call above; keep each block of lines
            // together and in order.
            DiamondString(" ddd              ddd ", 0, 50);
            DiamondString("dd dd            dd dd", 0, 50);

            //2) Row 2
            DiamondString(" d                      d ", 2, 18, 0, 0);
            // Carries on the row 2 pattern begun on the line above, which set its starting
            // position.
            DiamondString("ddd                    ddd", 0, 0);

            //3) Row 3
            DiamondString("  d        d  ", 8, 24, 1, 75);
            // The two lines below carry on the first row 3 pattern, one after another.
            DiamondString(" d          d ", 1, 75);
            DiamondString("d            d", 1, 75);
            // A new four-argument call starts a second pattern in the same row, so the lines that
            // follow belong to it, not to the first one.
            DiamondString("  dd  ", 12, 28, 1, 50);
            DiamondString(" dddd ", 1, 50);
            DiamondString("d    d", 1, 50);

            //4) Row 4
            DiamondString(" dd ", 17, 36, 2, 40);
            // Continuation lines of the pattern started just above; moving a line out of the block
            // would change which pattern it follows.
            DiamondString("dddd", 2, 40);
            DiamondString(" dd ", 2, 40);
            // Starts the second of three diamond groups in row 4, each begun by a call with a
            // position.
            DiamondString("   d   ", 0, 40, 2, 20);
            DiamondString("  ddd  ", 2, 20);
            DiamondString(" ddddd ", 2, 20);
            DiamondString("ddd ddd", 2, 20);
            // Third row 4 group; the five lines together build a symmetric five-column shape.
            DiamondString("d d d", 15, 46, 2, 0);
            DiamondString(" ddd ", 2, 0);
            DiamondString("ddddd", 2, 0);
            DiamondString(" ddd ", 2, 0);
            DiamondString("d d d", 2, 0);

            //5) Row 5
            DiamondString("   d          d   ", 6, 55, 3, 25);
            DiamondString("  d            d  ", 3, 25);
            DiamondString(" d              d ", 3, 25);
            DiamondString("d                d", 3, 25);
            DiamondString(" d      d ", 10, 59, 3, 25);
            DiamondString("ddd    ddd", 3, 25);
            DiamondString(" d      d ", 3, 25);
            // Last diamond group, placed next to the exit portal added below at 1,63.
            DiamondString(" d ", 3, 66, 3, 0);
            DiamondString("ddd", 3, 0);
            DiamondString(" d ", 3, 0);



            //-----------------------------------------------------
            //----------PLATFORM POWERUP - POWERUP CLASS (not master batching all at once because animation)-----
            //-----------------------------------------------------
            PlatPowerUp(PowerUp.Shield, 11, 24, 1, 50);
            // The shield and drone here keep their state into the next level, because PlayGame
            // copies them across when a level is finished.
            PlatPowerUp(PowerUp.Drone, 18, 23, 1, 50);
            PlatPowerUp(PowerUp.Multishot, 3, 37, 2, 20);
            PlatPowerUp(PowerUp.Multishot, 27, 39, 2, 20);



            //-----------------------------------------------------
            //----------PLATFORM SAFETY NETS - SAFETYNET CLASS (master batching for those that are not vertical) ---
            //-----------------------------------------------------
            PlatSafetyNet(15, false);
            // The second argument marks the net as vertical; only the nets that are not vertical
            // get master batching.
            PlatSafetyNet(30, true);
            PlatSafetyNet(41, false);
            PlatSafetyNet(51, true);

            //-----------------------------------------------------
            //----------PORTALS - PORTAL CLASS (not master batching all at once because animation)-----
            //-----------------------------------------------------

            addPortal(1, 63, 3, 0);


            // Called last, after the whole layout has been built.
            calnoNor.audioHandler.SetAndStartBackSong("bluebird");
        }
    }
}
