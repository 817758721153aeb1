/*
 * Builds the second level entirely in its constructor: it hands setup to the PlatformerLevelMaker
 * base, picks a Vis_bak backdrop and a level name, queues six enemy armadas, then places blocks,
 * diamond patterns, spikes, paralyzers, power-ups, safety nets and a portal through base helpers,
 * and finally starts the background song. Everything runs once, top to bottom, so the lines that
 * touch el[els - 1] depend on the call placed directly before them.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using BelvoMex;
using BelvoMex.Game2D;

namespace DalneLor
{
    /// <summary>
    /// The class adds no fields or overrides of its own; all level content comes from constructor
    /// calls into the base.
    /// </summary>
    public class Level_2: PlatformerLevelMaker
    {

        public Level_2(CalnoNorGame game, int gameSlotNum, LoadScreen loadScreen)
            : base(game, gameSlotNum, loadScreen)
        {
            // The 2 is appended to the texture path by Vis_bak, so this loads "vis\\bak2", which
            // is then drawn every frame with its X tied to the shaking camera.
            permanentVis = new DalneLor.Visualizations.Vis_bak(calnoNor, 2);

            levelNameString = "LEVEL 2";

            //                                                            gamegrid gridsize shipgrid
            enemyArmada.Add(new Armada_OuterPatroller(calnoNor, 0, 1, 0, cam, gridSize, shipGridSize, calnoNor.player[0].diff, calnoNor.rn, 7));
            // Like the patroller above, this armada and the four below get the same game, camera,
            // grid sizes, player 0's difficulty and shared random source. Only the fourth argument
            // (0, 20, 39, 58, 73, 88, rising with each entry) and the last one (7 through 12)
            // differ. Entries go into enemyArmada in this order.
            enemyArmada.Add(new Armada_SparseInCenter(calnoNor, 0, 1, 20, cam, gridSize, shipGridSize, calnoNor.player[0].diff, calnoNor.rn, 8));
            enemyArmada.Add(new Armada_Patrollers(calnoNor, 0, 1, 39, cam, gridSize, shipGridSize, calnoNor.player[0].diff, calnoNor.rn, 9));
            enemyArmada.Add(new Armada_PatrollersZigzagCenter(calnoNor, 0, 1, 58, cam, gridSize, shipGridSize, calnoNor.player[0].diff, calnoNor.rn, 10));
            enemyArmada.Add(new Armada_3Martinis(calnoNor, 0, 1, 73, cam, gridSize, shipGridSize, calnoNor.player[0].diff, calnoNor.rn, 11));
            enemyArmada.Add(new Armada_Wave(calnoNor, 0, 1, 88, cam, gridSize, shipGridSize, calnoNor.player[0].diff, calnoNor.rn, 12));





            // BoulderS

            Obj("WorldElements\\ani_block_blue10", 1, 20, 1, 2);
            // Each run of PlatEl calls comes after an Obj call naming a block asset (blue10,
            // blue5, blue4, blue3), so moving a PlatEl call across an Obj call puts it after a
            // different asset. This first array holds five pairs of numbers.
            PlatEl(new int[] { -5, 0, 5, 0, 15, 0, 25, 0, 10, 5 });

            PlatEl(10, 19, 0, 0);

            PlatEl(10, 47, 2, 50);

            PlatEl(10, 101, 5, 40);

            PlatEl(20, 111, 5, 0);

            Obj("WorldElements\\ani_block_blue5", 1, 20, 1, 2);
            // Most arrays from here hold numbers in groups of three plus one trailing argument.
            // This one holds six groups. Down the file, that trailing argument steps from 0 up to
            // 5 as the middle number of the groups grows.
            PlatEl(new int[] { 6, 10, 50, 2, 14, 50, 19, 10, 75, 23, 14, 75 }, 0);

            PlatEl(new int[] { 7, 33, 25, 18, 33, 25 }, 1);

            PlatEl(new int[] { 6, 42, 75, 19, 42, 75 }, 2);

            Obj("WorldElements\\ani_block_blue4", 1, 20, 1, 2);
            // Like the first PlatEl array and the one with 22 and 97, this array holds pairs
            // rather than triples and takes two trailing arguments.
            PlatEl(new int[] { 0, 38, 4, 38, 22, 38, 26, 38 }, 1, 0);

            PlatEl(new int[] { 4, 52, 25, 13, 52, 25, 22, 52, 25, 6, 57, 0, 17, 57, 0 }, 2);

            PlatEl(new int[] { 9, 67, 25, 17, 67, 75, 18, 72, 0, 22, 72, 0, 26, 72, 0 }, 3);

            PlatEl(new int[] { 9, 77, 75, 13, 77, 75, 0, 82, 50, 9, 87, 0, 13, 87, 0, 17, 87, 0 }, 4);

            PlatEl(new int[] { 6, 92, 80, 19, 92, 80, 5, 106, 20, 9, 106, 20 }, 5);

            Obj("WorldElements\\ani_block_blue3", 1, 20, 1, 2);
            PlatEl(new int[] { 12, 24, 75, 15, 24, 75, 4, 28, 50, 7, 28, 50, 20, 28, 50, 23, 28, 50 }, 1);

            PlatEl(new int[] { 10, 57, 0, 21, 57, 0 }, 2);

            PlatEl(new int[] { 7, 62, 75, 10, 62, 75, 17, 62, 25, 20, 62, 25 }, 3);

            PlatEl(4, 82, 4, 50);

            PlatEl(new int[] { 22, 97, 25, 97 }, 5, 60);

            PlatEl(new int[] { 14, 111, 0, 17, 111, 0 }, 5);



            // diamondS
            DiamondString(" d", 24, 16, 0, 75);
            // The two-number DiamondString form repeats the final pair of the longer call that
            // opens its run, here 0 and 75. Each string is a row of d marks and spaces.
            DiamondString("d d", 0, 75);

            DiamondString(" d", 20, 12, 0, 75);
            DiamondString("d d", 0, 75);

            DiamondString(" d            ",  3, 16, 0, 50);
            DiamondString("d d           ",  0, 50);

            DiamondString("           dd ",  0, 50);
            DiamondString("          d  d",  0, 50);

            DiamondString("     d    d  d",  0, 50);
            DiamondString("    d d    dd ",  0, 50);


            // Many patterns are symmetric strings. Here the d marks sit at equal distances from
            // both ends, and the middle row widens each side to three.
            DiamondString(" d              d ", 6, 24, 1, 75);
            DiamondString("ddd            ddd", 1, 75);
            DiamondString(" d              d ", 1, 75);

            DiamondString("dd           dd           dd", 1, 31, 1, 50);
            DiamondString("  d          dd          d  ", 1, 50);

            DiamondString("d          d", 9, 37, 1, 25);
            DiamondString("d          d", 1, 25);


            DiamondString(" d                        d ", 1, 45, 2, 75);
            DiamondString("ddd                      ddd", 2, 75);
            DiamondString(" d                        d ", 2, 75);

            DiamondString("", 2, 75);

            DiamondString("           dddddd           ", 2, 75);

            DiamondString("ddd  ddd", 11, 48, 2, 50);

            DiamondString("d                          d", 1, 59, 2, 0);
            DiamondString(" d                        d ", 2, 0);
            DiamondString("  d                      d  ", 2, 0);
            DiamondString("        ddd      ddd        ", 2, 0);


            DiamondString(" d", 9, 65, 3, 75);
            DiamondString("d d", 3, 75);
            DiamondString(" d", 3, 75);

            DiamondString(" d", 18, 65, 3, 25);
            DiamondString("d d", 3, 25);
            DiamondString(" d", 3, 25);


            DiamondString(" d", 5, 65, 3, 25);
            DiamondString("d d", 3, 25);
            DiamondString(" d", 3, 25);

            DiamondString("                 d", 12, 76, 3, 0);
            DiamondString("dddddd          dd", 3, 0);
            DiamondString("dddddd         ddd", 3, 0);
            DiamondString("dddddd        dddd", 3, 0);

            DiamondString(" d ", 0, 84, 4, 50);
            DiamondString("ddd", 4, 50);
            DiamondString("  d  ", 12, 95, 4, 0);
            DiamondString(" ddd ", 4, 0);
            DiamondString("d d d", 4, 0);
            DiamondString("  d  ", 4, 0);
            DiamondString("  d  ", 4, 0);
            DiamondString("  d  ", 4, 0);
            DiamondString("  d  ", 4, 0);
            DiamondString("  d  ", 4, 0);

            

            DiamondString(" dd            ", 13, 103, 5, 40);
            DiamondString("d  d           ", 5, 40);
            DiamondString("             d ", 5, 40);
            DiamondString("            ddd", 5, 40);
            DiamondString("             d ", 5, 40);

            DiamondString("  dd  ", 6, 109, 5, 20);
            DiamondString(" d  d ", 5, 20);
            DiamondString("d    d", 5, 20);

            DiamondString("  d          d  ", 14, 114, 5, 0);
            DiamondString(" ddd        ddd ", 5, 0);
            DiamondString("ddddd      ddddd", 5, 0);



            // SpikeS

            PlatSpikes(4, 14, 0, 50);
            // Spike x values pair up with sums of 29: 4 and 25 here, then 9 and 20, 14 and 15, and
            // 7 and 22. The run 23, 24, 25 and the pair 8, 9 do not follow that pairing.
            PlatSpikes(25, 14, 0, 75);

            PlatSpikes(4, 28, 1, 50);
            PlatSpikes(9, 28, 1, 50);
            PlatSpikes(20, 28, 1, 50);
            PlatSpikes(25, 28, 1, 50);

            PlatSpikes(9, 33, 1, 25);
            PlatSpikes(20, 33, 1, 25);

            PlatSpikes(14, 47, 2, 50);
            PlatSpikes(15, 47, 2, 50);

            PlatSpikes(7, 52, 2, 25);
            PlatSpikes(22, 52, 2, 25);

            PlatSpikes(23, 72, 3, 0);
            PlatSpikes(24, 72, 3, 0);
            PlatSpikes(25, 72, 3, 0);

            PlatSpikes(8, 106, 5, 20);
            PlatSpikes(9, 106, 5, 20);





            //ParalyzeR
            PlatParalyzer(12, 20, 4, 1, 0);
            // Apart from the first and last, paralyzers come in pairs on the same row (0 and 24, 8
            // and 19). Their fourth argument rises from 1 to 4 down the list.
            PlatParalyzer(0, 39, 4, 2, 0);
            PlatParalyzer(24, 39, 4, 2, 0);
            PlatParalyzer(8, 58, 1, 3, 0);
            PlatParalyzer(19, 58, 1, 3, 0);
            PlatParalyzer(10, 78, 4, 4, 75);


            //PoweruP
            PlatPowerUp(PowerUp.Drone, 14, 16, 0, 75);

            // Moves the element at index els - 1 by 16 along X, right after the PlatPowerUp call
            // above. Placing another element-adding call between them would move that element
            // instead.
            el[els - 1].pos.X += 16;

            PlatPowerUp(PowerUp.Multishot, 1, 32, 1, 50);

            // Each row-32 Multishot is shifted right after its own call. Moving this line below
            // the next call would shift the second one twice and leave the first unshifted.
            el[els - 1].pos.X += 16;
            PlatPowerUp(PowerUp.Multishot, 27, 32, 1, 50);

            el[els - 1].pos.X += 16;

            PlatPowerUp(PowerUp.Shield, 14, 42, 2, 75);

            el[els - 1].pos.X += 16;

            PlatPowerUp(PowerUp.Laser, 2, 65, 3, 25);

            el[els - 1].pos.X += 16;

            PlatPowerUp(PowerUp.BigBoomer, 26, 65, 3, 0);

            el[els - 1].pos.X += 16;

            PlatPowerUp(PowerUp.Drone, 29, 76, 4, 75);

            // The last two power-ups get no 16-unit shift.
            PlatPowerUp(PowerUp.Multishot, 4, 95, 5, 60);


            // Safety nets go at rising values from 10 to 101. The flag is true for 10, 28, 52 and
            // 101 and false for the rest.
            PlatSafetyNet(10, true);
            PlatSafetyNet(19, false);
            PlatSafetyNet(28, true);
            PlatSafetyNet(38, false);
            PlatSafetyNet(52, true);
            PlatSafetyNet(67, false);
            PlatSafetyNet(87, false);
            PlatSafetyNet(101, true);



            // The portal is placed after every other level element, and the song starts only once
            // all placement is done.
            addPortal(21, 113, 5, 0);

            calnoNor.audioHandler.SetAndStartBackSong("wastedlife");

            
        }
        


    }
}
