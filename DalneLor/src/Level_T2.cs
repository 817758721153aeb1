/*
 * Builds the second trial level in its constructor, with the same order of helper calls as Level_1
 * but with a spikes pass between the diamonds and the power-ups. All of the layout is data in the
 * call arguments, and the song starts as the last step.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using BelvoMex;
using BelvoMex.Game2D;
using BelvoMex.Menu;

using DalneLor.Visualizations;

namespace DalneLor
{
    public class Level_T2 : PlatformerLevelMaker
    {

        public Level_T2(CalnoNorGame game, int gameSlotNum, LoadScreen loadScreen)
            : base(game, gameSlotNum, loadScreen)
        {
            permanentVis = new Vis_bak(calnoNor, 3);
            levelNameString = "TRIAL LEVEL 2";
            // Definition of enemy ship appearance:
            enemyArmada.Add(new Armada_SparseInCenter(calnoNor, 0, 1, 0, cam, gridSize, shipGridSize, calnoNor.player[0].diff, calnoNor.rn, 38));
            // Every armada gets the first player's difficulty and the shared calnoNor.rn. The
            // fourth argument rises 0, 21, 35, 46, 61, and the last runs 38 to 42, one value per
            // armada.
            enemyArmada.Add(new Armada_OuterPatroller(calnoNor, 0, 1, 21, cam, gridSize, shipGridSize, calnoNor.player[0].diff, calnoNor.rn, 39));
            enemyArmada.Add(new Armada_Wave(calnoNor, 0, 1, 35, cam, gridSize, shipGridSize, calnoNor.player[0].diff, calnoNor.rn, 40));
            enemyArmada.Add(new Armada_ArmoredFortress(calnoNor, 0, 1, 46, cam, gridSize, shipGridSize, calnoNor.player[0].diff, calnoNor.rn, 41));
            enemyArmada.Add(new Armada_3Martinis(calnoNor, 0, 1, 61, cam, gridSize, shipGridSize, calnoNor.player[0].diff, calnoNor.rn, 42));



            // Definiton of starting land, x values are in tiles
            Obj("WorldElements\\ani_block_red10", 1, 20, 1, 2);
            // With no trailing number, the array's values fall in pairs.
            PlatEl(new int[] { -5, 0, 5, 0, 15, 0, 25, 0 });
            PlatEl(new int[] { 10, 5, 80, 10, 15, 20, 0, 19, 0, 20, 19, 0 }, 0);
            // The four-number form adds a single element.
            PlatEl(5, 34, 1, 0);
            PlatEl(new int[] { 10, 40, 50, 20, 45, 0 }, 2);
            PlatEl(20, 60, 3, 0);
            PlatEl(0, 65, 4, 50);

            // Each Obj call switches to a smaller block sprite (red5, then red4, then red3) before
            // its run of PlatEl calls.
            Obj("WorldElements\\ani_block_red5", 1, 20, 1, 2);
            PlatEl(new int[] { 5, 10, 60, 20, 10, 40 }, 0);
            PlatEl(new int[] { 7, 24, 75, 18, 24, 75, 1, 28, 50, 24, 28, 25 }, 1);
            PlatEl(25, 37, 2, 25);
            PlatEl(new int[] { 15, 50, 75, 6, 51, 50, 10, 60, 0 }, 3);

            Obj("WorldElements\\ani_block_red4", 1, 20, 1, 2);
            PlatEl(2, 39, 2, 75);
            PlatEl(16, 69, 4, 25);

            Obj("WorldElements\\ani_block_red3", 1, 20, 1, 2);
            PlatEl(22, 37, 2, 25);
            PlatEl(new int[] { 0, 55, 25, 3, 55, 25, 7, 60, 0 }, 3);
            PlatEl(new int[] { 13, 69, 25, 24, 70, 0, 27, 70, 0 }, 4);


            //Definition of Diamonds
            // Starting ankh
            DiamondString(" dd ", 13, 9, 0, 80);
            // The rows after the first use the short overload and reuse the group's trailing
            // numbers, so the three rows together form the ankh pattern named above.
            DiamondString("dddd", 0, 80);
            DiamondString(" dd ", 0, 80);

            DiamondString(" d ", 1, 13, 0, 60);
            DiamondString("ddd", 0, 60);
            DiamondString(" d ", 0, 60);

            DiamondString(" d ", 26, 13, 0, 40);
            DiamondString("d d", 0, 40);
            DiamondString(" d ", 0, 40);

            DiamondString(" d    d              d    d ", 1, 21, 0, 0);
            // This short call passes only the 0 and drops the second trailing number that the full
            // call above gave.
            DiamondString("d d  d d            d d  d d", 0);

            DiamondString("  dd  ", 12, 26, 1, 75);
            DiamondString(" dddd ", 1, 75);
            DiamondString("dddddd", 1, 75);

            DiamondString(" d                      d ", 2, 31, 1, 25);
            DiamondString("d d                    ddd", 1, 25);
            DiamondString(" d                      d ", 1, 25);

            DiamondString(" dd ", 6, 36, 2, 75);
            DiamondString("d  d", 2, 75);
            DiamondString(" dd ", 2, 41, 2, 50);
            DiamondString("d  d", 2, 50);

            DiamondString("  d", 27, 40, 2, 25);
            DiamondString(" dd", 2, 25);
            DiamondString("dd ", 2, 25);

            DiamondString("     d  ", 11, 45, 2, 25);
            DiamondString("      d ", 2, 25);
            DiamondString("dddddddd", 2, 25);
            DiamondString("      d ", 2, 25);
            DiamondString("     d  ", 2, 25);

            DiamondString(" d ", 16, 54, 3, 60);
            DiamondString("ddd", 3, 60);
            DiamondString(" d ", 3, 60);

            DiamondString("dd  dd", 0, 56, 3, 20);
            DiamondString("   ddd   ", 13, 63, 3, 0);
            DiamondString("  d   d  ", 3);
            DiamondString("dd     dd", 3);


            DiamondString(" d ", 26, 64, 3, 0);
            DiamondString("ddd", 3);
            DiamondString(" d ", 3);

            DiamondString(" d    d ", 1, 68, 4, 50);
            DiamondString(" d    d ", 4, 50);
            DiamondString("d d  d d", 4, 50);

            // This full call gives four numbers and no fifth, and the rows below pass only the 4.
            DiamondString("d  d", 26, 74, 4);
            DiamondString("d  d", 4);
            DiamondString("d  d", 4);
            DiamondString("d  d", 4);

            // Spikes
            PlatSpikes(7, 10, 0, 60);
            // Spikes use the same layout as PlatEl's four-number form. Here 7, 10 and 22, 10 pair
            // with the red5 entries at 5, 10 and 20, 10, which share their 60 and 40.
            PlatSpikes(22, 10, 0, 40);
            PlatSpikes(2, 19, 0);
            PlatSpikes(7, 19, 0);
            PlatSpikes(22, 19, 0);
            PlatSpikes(27, 19, 0);
            // Neighbouring x values on one row place spikes side by side. These share 37, 2, 25
            // with the red3 element at 22 and the red5 element at 25.
            PlatSpikes(24, 37, 2, 25);
            PlatSpikes(25, 37, 2, 25);
            PlatSpikes(2, 55, 3, 25);
            PlatSpikes(3, 55, 3, 25);
            // Three spikes run from x 23 to 25 on one row, and this short form leaves out the
            // fourth number.
            PlatSpikes(23, 60, 3);
            PlatSpikes(24, 60, 3);
            PlatSpikes(25, 60, 3);
            PlatSpikes(14, 69, 4, 25);
            PlatSpikes(18, 69, 4, 25);
            // Definition of power-ups
            PlatPowerUp(PowerUp.Drone, 27, 12, 0, 40);

            PlatPowerUp(PowerUp.Shield, 3, 30, 1, 25);

            PlatPowerUp(PowerUp.Laser, 29, 38, 2, 25);

            PlatPowerUp(PowerUp.Multishot, 17, 60, 3, 0);


            // Bottom of Fire safety nets
            PlatSafetyNet(10, true);
            PlatSafetyNet(19, false);
            PlatSafetyNet(28, true);
            PlatSafetyNet(45, false);
            PlatSafetyNet(60, true);

            // Portal for level end
            addPortal(27, 72, 4, 0);

            //SONG
            calnoNor.audioHandler.SetAndStartBackSong("address");
        }
    }
}
