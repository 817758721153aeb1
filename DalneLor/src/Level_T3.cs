/*
 * Builds trial level 3 entirely in its constructor. After the base level setup, it picks a
 * background and a name and queues five enemy armadas at rising grid rows. It then places blocks,
 * vanishing blocks, diamonds, power-ups, safety nets and the exit portal, and starts the music
 * last. Placement depends on call order, because the Obj calls step through four red block
 * textures and each one governs the platform calls that follow it.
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
    /// Declares no members of its own; all of its content comes from inherited helpers called in
    /// the constructor.
    /// </summary>
    public class Level_T3: PlatformerLevelMaker
    {

        /// <summary>
        /// The base constructor runs before this body, and the calls below read calnoNor, cam,
        /// gridSize and shipGridSize, which this constructor never assigns.
        /// </summary>
        public Level_T3(CalnoNorGame game, int gameSlotNum, LoadScreen loadScreen)
            : base(game, gameSlotNum, loadScreen)
        {
            // Sky background 5 is used for this trial level.
            permanentVis = new DalneLor.Visualizations.Vis_bak(calnoNor, 5);

            levelNameString = "TRIAL LEVEL 3";

            //                                                            gamegrid gridsize shipgrid
            enemyArmada.Add(new Armada_PatrollersZigzags(calnoNor, 0, 1, 0, cam, gridSize, shipGridSize, calnoNor.player[0].diff, calnoNor.rn, 43));

            // Armada start rows climb 0, 21, 41, 56, 71, and the last arguments run 43 through 47.
            enemyArmada.Add(new Armada_3Martinis(calnoNor, 0, 1, 21, cam, gridSize, shipGridSize, calnoNor.player[0].diff, calnoNor.rn, 44));
            enemyArmada.Add(new Armada_BigZ(calnoNor, 0, 1, 41, cam, gridSize, shipGridSize, calnoNor.player[0].diff, calnoNor.rn, 45));
            enemyArmada.Add(new Armada_ArmoredFortress(calnoNor, 0, 1, 56, cam, gridSize, shipGridSize, calnoNor.player[0].diff, calnoNor.rn, 46));

            enemyArmada.Add(new Armada_PatrollersZigzagCenter(calnoNor, 0, 1, 71, cam, gridSize, shipGridSize, calnoNor.player[0].diff, calnoNor.rn, 47));






            // BoulderS

            Obj("WorldElements\\ani_block_red10", 1, 20, 1, 2);
            // This is the ground row; blocks at -5 and 25 stretch past both screen edges.
            PlatEl(new int[] { -5, 0, 5, 0, 15, 0, 25, 0 });

            // Read in threes: blocks at columns 0 and 20 of row 19, with third values 25 and 0.
            PlatEl(new int[] { 0, 19, 25, 20, 19, 0 }, 0);

            PlatEl(new int[] { 10, 36, 20, 20, 36, 20 }, 1);

            // The third argument of the placement calls rises with the row: 0 through row 23, 1
            // through 42, 2 through 59, 3 through 73 and 4 above that, so row 69 here falls in
            // group 3.
            PlatEl(10, 69, 3, 0);

            PlatEl(9, 92, 4, 0);

            Obj("WorldElements\\ani_block_red5", 1, 20, 1, 2);
            // With no trailing argument the list is read as pairs, placing four blocks on row 5 at
            // columns 0, 8, 17 and 25.
            PlatEl(new int[] { 0, 5, 8, 5, 17, 5, 25, 5 });

            PlatEl(new int[] { 5, 10, 75, 21, 10, 75 }, 0);

            PlatEl(new int[] { 17, 24, 80, 10, 28, 60 }, 1);

            // Vanishing platforms use the current block texture as well, so this call must follow
            // the ani_block_red5 Obj call.
            VanishingPlat(3, 32, 1, 40);

            PlatEl(new int[] { 0, 55, 0, 18, 55, 0 }, 2);

            PlatEl(new int[] { 18, 74, 80, 0, 82, 20, 3, 87, 0, 20, 87, 0 }, 4);


            Obj("WorldElements\\ani_block_red4", 1, 20, 1, 2);
            // Row 55 is built from three textures: red5 blocks at columns 0 and 18, these red4
            // blocks at 5 and 23, and red3 blocks at 9 and 27 further down.
            PlatEl(new int[] { 5, 55, 0, 23, 55, 0 }, 2);

            PlatEl(3, 65, 3, 60);

            // Row 65 pairs a solid block at column 3 with this vanishing one at column 23.
            VanishingPlat(23, 65, 3, 20);

            PlatEl(5, 82, 4, 20);




            Obj("WorldElements\\ani_block_red3", 1, 20, 1, 2);
            // Two narrow vanishing blocks side by side form the only footing at row 14.
            VanishingPlat(12, 14, 0, 50);
            VanishingPlat(15, 14, 0, 50);

            PlatEl(new int[] { 2, 40, 0, 5, 40, 0, 22, 40, 0, 25, 40, 0 }, 1);

            VanishingPlat(7, 45, 2, 50);
            VanishingPlat(10, 45, 2, 50);
            VanishingPlat(17, 45, 2, 50);
            VanishingPlat(20, 45, 2, 50);

            PlatEl(new int[] { 12, 50, 25, 15, 50, 25, 9, 55, 0, 27, 55, 0 }, 2);

            // Row 60 has vanishing blocks on the left, at columns 2 and 5, and solid blocks on the
            // right, at 22 and 25.
            VanishingPlat(2, 60, 3, 80);
            VanishingPlat(5, 60, 3, 80);
            PlatEl(new int[] { 22, 60, 40, 25, 60, 40 }, 3);

            PlatEl(new int[] { 24, 78, 60, 27, 78, 60, 9, 82, 20 }, 4);

            VanishingPlat(16, 82, 4, 40);
            VanishingPlat(19, 82, 4, 40);




            // diamondS
            DiamondString(" d                d ",  5, 13, 0, 75);
            // The two rings sit 17 columns apart within one string, so changing the start column 5
            // moves both.
            DiamondString("d d              d d",  0, 75);

            // Seven rows each eight wide; the last full row closes the shape.
            DiamondString("   dd   ",  11, 23, 0, 50);
            DiamondString("  dddd  ",  0, 50);
            DiamondString(" d dd d ",  0, 50);
            DiamondString("   dd   ",  0, 50);
            DiamondString("   dd   ",  0, 50);
            DiamondString("   dd   ",  0, 50);
            DiamondString("dddddddd",  0, 50);



            // Each following string is the next row, so the shifting d traces a three-step
            // diagonal from column 15; the same diagonal repeats from column 8.
            DiamondString("d  ", 15, 27, 1, 80);
            DiamondString(" d ", 1, 80);
            DiamondString("  d", 1, 80);
            DiamondString("d  ", 8, 31, 1, 60);
            DiamondString(" d ", 1, 60);
            DiamondString("  d", 1, 60);

            DiamondString(" d ", 1, 37, 1, 40);
            DiamondString("ddd", 1, 40);
            DiamondString(" d ", 1, 40);


            // Six four-wide rows form the shape of the digit 3.
            DiamondString("dddd", 13, 42, 1, 20);
            DiamondString("   d", 1, 20);
            DiamondString("  d ", 1, 20);
            DiamondString(" ddd", 1, 20);
            DiamondString("   d", 1, 20);
            DiamondString("dddd", 1, 20);

            DiamondString(" d                  d ",  4,  49,  2, 50);
            DiamondString("d d                d d",  2, 50);
            DiamondString(" d                  d ",  2, 50);

            // The six rows mirror top to bottom to form an X six columns wide.
            DiamondString("d    d",  12, 56,  2, 25);
            DiamondString(" d  d ",   2, 25);
            DiamondString("  dd  ",   2, 25);
            DiamondString("  dd  ",   2, 25);
            DiamondString(" d  d ",   2, 25);
            DiamondString("d    d",   2, 25);

            DiamondString("dd                  dd",  4,  59,  2,  0);
            DiamondString("dd                  dd",   2,  0);






            // Matching dd pairs at columns 4 and 24 on rows 63 and 68 give the left side values 80
            // and 60 and the right side 40 and 20.
            DiamondString("dd", 4, 63, 3, 80);
            DiamondString("dd", 3, 80);
            DiamondString("dd", 24, 63, 3, 40);
            DiamondString("dd", 3, 40);

            DiamondString("dd", 4, 68, 3, 60);
            DiamondString("dd", 3, 60);
            DiamondString("dd", 24, 68, 3, 20);
            DiamondString("dd", 3, 20);

            DiamondString(" d      d ", 10, 73, 3, 0);
            DiamondString("ddd    ddd", 3, 0);

            DiamondString("d d d", 24, 83,  4, 60);
            DiamondString(" ddd ", 4, 60);
            DiamondString("ddddd", 4, 60);
            DiamondString(" ddd ", 4, 60);
            DiamondString("d d d", 4, 60);

            // Alternate rows are offset by one column, giving a checkerboard seven columns wide.
            DiamondString("d d d d", 0, 86, 4, 20);
            DiamondString(" d d d ", 4, 20);
            DiamondString("d d d d", 4, 20);

            DiamondString(" d      d ", 9, 96, 4, 0);
            DiamondString("ddd    ddd", 4, 0);
            DiamondString(" d      d ", 4, 0);





            //PoweruP
            PlatPowerUp(PowerUp.Drone, 25, 28, 1, 80);

            // Uses column 1, row 37, group 1 and value 40, the same as the diamond cross placed
            // earlier.
            PlatPowerUp(PowerUp.Shield, 1, 37, 1, 40);

            // The two Multishots mirror each other at columns 5 and 24 of row 45.
            PlatPowerUp(PowerUp.Multishot, 5, 45, 2, 50);
            PlatPowerUp(PowerUp.Multishot, 24, 45, 2, 50);

            PlatPowerUp(PowerUp.Laser, 14, 72, 3, 0);
            // Shifts this Laser 16 px right. It must stay right after the Laser call, or it would
            // move another element.
            el[els - 1].pos.X += 16;



            // Each net row also holds a platform, and the flag alternates true and false down the
            // list.
            PlatSafetyNet(10, true);
            PlatSafetyNet(19, false);
            PlatSafetyNet(28, true);
            PlatSafetyNet(40, false);
            PlatSafetyNet(55, true);
            PlatSafetyNet(69, false);
            PlatSafetyNet(82, true);


            // The portal sits just above the row-92 boulder, the last platform row.
            addPortal(13, 94, 4, 0);

            // The song starts only after every element has been placed.
            calnoNor.audioHandler.SetAndStartBackSong("descent");

            
        }
        


    }
}
