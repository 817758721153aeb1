/*
 * Builds level 3 of the platformer entirely in its constructor. After the base constructor runs,
 * it sets the backdrop and level name and adds four enemy armadas in ascending start-row order. It
 * then places blocks, vanishing platforms, diamonds, spikes, fireball shooters, paralyzers,
 * power-ups, safety nets and a portal, and starts the background song last. Most placement calls
 * take a column and row, then a section number from 0 to 3 that follows the armada bands (section
 * 0 for rows 9–37, 1 for 41–77, 2 for 81–112, 3 for 112–141), then a final value shared by
 * neighbouring pieces.
 */
using Microsoft.Xna.Framework;
using BelvoMex;
using BelvoMex.Game2D;
using BelvoMex.Game2D.Platformer;

namespace DalneLor
{
    /// <summary>
    /// Level 3 has four armadas, starting at rows 0, 37, 77 and 112, with ids 13 to 16.
    /// </summary>
    public class Level_3 : PlatformerLevelMaker //lvl3: countdown
    {
        /// <summary>
        /// All placement happens here, so the level is complete once construction returns;
        /// calnoNor, cam, gridSize, shipGridSize, enemyArmada, el and els are not declared in this
        /// class and come from the inherited level maker.
        /// </summary>
        public Level_3(CalnoNorGame game, int gameSlotNum, LoadScreen loadScreen)
            : base(game, gameSlotNum, loadScreen)
        {
            // The 3 passed here is the same number as in the level name set on the next line.
            permanentVis = new Visualizations.Vis_bak(calnoNor, 3);
            levelNameString = "LEVEL 3";

            // All four armadas take the same leading 0 and 1, the camera, both grid sizes,
            // difficulty from player 0 only and the shared random source rn, so only the armada
            // type, the fourth argument and the id differ between them.
            enemyArmada.Add(new Armada_PatrollersZigzags(calnoNor, 0, 1, 0, cam, gridSize, shipGridSize, //Level 3.1
                calnoNor.player[0].diff, calnoNor.rn, 13));     

            enemyArmada.Add(new Armada_PatrollersDroppers(calnoNor, 0, 1, 37, cam, gridSize, shipGridSize,
                calnoNor.player[0].diff, calnoNor.rn, 14));

            enemyArmada.Add(new Armada_PatrollersArmorRow(calnoNor, 0, 1, 77, cam, gridSize, shipGridSize,
                calnoNor.player[0].diff, calnoNor.rn, 15));
                
            enemyArmada.Add(new Armada_2MartinisDroppers(calnoNor, 0, 1, 112, cam, gridSize, shipGridSize,
                calnoNor.player[0].diff, calnoNor.rn, 16)); 

            Obj("WorldElements\\ani_block_green10", 1, 20, 1, 2);
            // Arrays passed without a section argument hold column, row pairs; this one puts four
            // row 0 blocks ten columns apart at -5, 5, 15 and 25, the first left of column 0.
            PlatEl(new int[] {
                -5,  0,
                 5,  0,
                15,  0,
                25,  0 });
            // Arrays passed with a section argument are laid out as column, row, value triples,
            // here (10, 14, 40) and (10, 19, 0).
            PlatEl(new int[] { 10, 14,   //Level 3.1 begins here
                               40, 10, 
                               19,  0 }, 0); 
            PlatEl(new int[] { 10, 42,   //LEVEL 3.2
                               75, 8,  
                               57, 0 }, 1); 
            // This is the single-block PlatEl form: column, row, section and offset.
            PlatEl(10, 136, 3, 0);

            Obj("WorldElements\\ani_block_green5", 1, 20, 1, 2);
            PlatEl(new int[] { 5, 19, 0,  //for zigzag
                              20, 19, 0,
                               6, 27, 0,
                               5, 37, 0,
                              17, 37, 0 }, 0);
            // Fifteen values make five triples; the last, (0, 77, 0), sits on the armada start row
            // 77 yet still uses section 1.
            PlatEl(new int[] {  6, 47,  //drop & pat
                               60, 19, 
                               47, 30,
                                2, 52, 
                               45, 23, 
                               52, 15,
                                0, 77, 0 }, 1);
            // The value steps 75, 50, 25 as the rows go 81, 86, 91, and reaches 0 at row 96.
            PlatEl(new int[] { 6, 81,   //armrow
                               75, 3, 
                               86, 50,
                                9, 91, 
                               25, 17, 
                               91, 25,
                               22, 96, 0 }, 2);
            PlatEl(0, 131, 3, 0); //level 3.4 begins here
            // The fifth argument gives falling offsets (100, 50, 0) across a stair of three
            // vanishing platforms.
            VanishingPlat(16, 100, 2, 0, 100);
            // Each step of this stair moves five columns left and four rows further: (16, 100),
            // (11, 104), (6, 108).
            VanishingPlat(11, 104, 2, 0, 50);
            VanishingPlat(6, 108, 2, 0, 0);
    
            Obj("WorldElements\\ani_block_green4", 1, 20, 1, 2);   ///LEVEL 3.2 BEGINS HERE
            PlatEl(new int[] { 3, 5, 20, 5 }); //zigzag speed blocks
            // Nine triples; the 60 on row 9 and the 40 on row 14 match the row 9 vanishing
            // platforms and the green10 block at (10, 14, 40).
            PlatEl(new int[] { 4,  9, 60, 22,  9, 60,  //3.2:drop& pat from the side
                              0, 14, 40, 26, 14, 40,
                              0, 32,  0,  5, 37,  0,
                              9, 37,  0, 17, 37,  0,
                             21, 37,  0 }, 0);
            PlatEl(new int[] {18, 57,  0,   //armrow
                               7, 61,  0,
                              19, 61,  0,
                              19, 69,  0,
                               3, 73,  0,
                               9, 73,  0,
                              15, 73,  0,
                              23, 73,  0 }, 1);  
            // The two row 81 blocks carry 75, like the section 2 block at (6, 81, 75) placed
            // earlier.
            PlatEl(new int[] {11, 81, 75, //ft support
                              23, 81, 75,
                              22, 96,  0, //for armrow
                              26, 96,  0 }, 2);

            // Both blocks lie on row 131, the row of the single green10 block placed with section
            // 3.
            PlatEl(new int[] { 0, 131, 0,
                               4, 131, 0 }, 3);

            // These calls give column, row, section and value; the five-argument form appears only
            // in the row 100 to 108 stair.
            VanishingPlat(17, 23, 0, 0);
            VanishingPlat(21, 23, 0, 0);
            VanishingPlat(22, 27, 0, 0);
            VanishingPlat(26, 61, 1, 0);

            Obj("WorldElements\\ani_block_green3", 1, 20, 1, 2);
            PlatEl(new int[] { 7, 5, 24, 5 }); //zigzag up
            PlatEl(new int[] { 4,  32, 0,              //level 3.3 block
                              10, 37, 0,
                              22, 37, 0 }, 0);
            PlatEl(new int[] { 0,  65,   0,    //drop & pat
                               3,  65,   0,
                              27,  73,   0 }, 1);
            PlatEl(new int[] { 27, 81,  75,        //armrow
                                3 , 112, 0 }, 2); //level 3.4 upper block
            // Columns come in pairs three apart, and the value drops by 15 per pair as the rows go
            // 112, 112, 117, 122, 126: 75, 60, 45, 30, 15.
            PlatEl(new int[] {               //Level 3.4 END
                10, 112,  75,                //big zig
                13, 112,  75,
                20, 112,  60,          
                23, 112,  60,
                24, 117,  45,
                27, 117,  45,
                17, 122,  30,
                20, 122,  30,
                10, 126,  15,
                13, 126,  15}, 3);
            VanishingPlat(12, 9, 0, 60);
            VanishingPlat(15, 9, 0, 60);
            VanishingPlat(1, 23, 0, 0);
            VanishingPlat(4, 23, 0, 0);
            VanishingPlat(26, 27, 0, 0);
            VanishingPlat(12, 65, 1, 0);
            VanishingPlat(15, 65, 1, 0);
            
            // The speed zigzag diamonds use an offset of 60, which matches the vanishing platforms
            // at row 9.
            DiamondString("d                    d", 4, 13, 0, 60); //speed zigzag
            // Every short DiamondString call gives only a section and value, and these always
            // repeat those of the nearest full call above it that carries a column and row.
            DiamondString("          dd          ",      0, 60);
            DiamondString("   d     d  d     d   ",      0, 60);
            DiamondString("        d dd d        ",      0, 60);
            
            DiamondString("d                            d",   0,  19, 0, 40);
            DiamondString("d                            d",   0,  40);
            DiamondString("d                            d",   0,  40);
            // This row has its own anchor, column 0 and row 20, which ends the three-line column
            // started at row 19.
            DiamondString("     d  d  d  dd  d  d  d     ",  	0,  20, 0, 0);
            
            DiamondString("   d",    25, 31, 0, 0);            //level 3.2
            DiamondString("  dd",	     0, 0);
            DiamondString(" ddd",		  0, 0);
            DiamondString("dddd",		  0, 0);
            
            // Single diamonds are placed straight down column 0, at rows 34, 35 and 36.
            Diamond(0, 34, 0, 0);       //last level 3.2
            Diamond(0, 35, 0, 0);
            Diamond(0, 36, 0, 0);
            
            DiamondString("  d          d  ", 7, 41, 1, 75);   //pat & drop
            DiamondString(" d            d ",    1, 75);
            DiamondString("d              d",    1, 75);
            
            // These corners use two values in one section: the column 8 pair takes 60 and the
            // column 21 pair takes 30.
            Diamond(8, 48, 1, 60);  //pat-drop corners
            Diamond(8, 49, 1, 60);
            Diamond(21, 48, 1, 30);
            Diamond(21, 49, 1, 30);

            DiamondString(" d ",    3, 54, 1, 45); //support blocks left
            DiamondString("ddd",         1, 45);

            // Same shape as the left group, but anchored at column 24 with value 15 instead of
            // column 3 with 45.
            DiamondString(" d ",    24, 54, 1, 15); //now right
            DiamondString("ddd",         1, 15);

            DiamondString(" d ",    27, 66, 1, 0); //level 3.3
            DiamondString("ddd",         1, 0);
            DiamondString(" d ",         1, 0);
     
            DiamondString("                   d   d ",        5, 77, 1, 0);     //dropping corners 
            DiamondString("d    dd    dd     ddd ddd",             1, 0);        //level 3.3
            DiamondString("d    dd    dd      d   d ",             1, 0);

            DiamondString("   d   ",    23, 85, 2, 75);   //reinforcements
            DiamondString("  ddd  ",         2, 75);
            DiamondString(" ddddd ",         2, 75);
            DiamondString("ddd ddd",         2, 75);
            // This pair carries 50, between the 75 of the reinforcement rows and the 25 of the
            // armrow groups below.
            DiamondString("d   d",    3, 89, 2, 50);
            DiamondString("d   d",              2, 50);

            DiamondString("      d ", 9, 96, 2, 25);  //armrow right
            DiamondString("     ddd",     2, 25);
            DiamondString("      d ",     2, 25);
  
            // No new column or row is given here, so the nearest full call above these rows is the
            // armrow right anchor at column 9, row 96.
            DiamondString(" d      ",               2, 25);  //armrow left
            DiamondString("ddd     ",               2, 25);
 
            DiamondString("d d d d", 23, 98, 2, 0);     //platform armor
            DiamondString("d d d d", 23, 100, 2, 0);
            DiamondString("ddddd", 16, 101, 2, 0);
            DiamondString("ddddd", 2, 0);
            DiamondString("ddddd", 6, 109, 2, 0);

            DiamondString(" dd ", 6, 114, 3, 75);
            DiamondString("d  d",     3, 75);
            DiamondString("  d  ", 0, 122, 3, 75);
            DiamondString(" ddd ",    3, 75);
            DiamondString("ddddd",    3, 75);
            DiamondString(" ddd ",    3, 75);
            DiamondString("  d  ",    3, 75);
            DiamondString(" dd ", 16, 114, 3, 60);
            DiamondString("d  d",      3, 60);

            DiamondString("dddd", 25, 126, 3, 30);  //platform armor
            // This line continues from the anchor on the line above, one row down.
            DiamondString("dddd", 3, 30);
            // These three diamonds form a diagonal going up and to the right.
            Diamond(8, 130, 3, 0);
            Diamond(9, 129, 3, 0);
            Diamond(10, 128, 3, 0);

            
            // Row 141 is the largest row used anywhere in this level.
            DiamondString(" d          d ",    8, 141, 3, 0); //speed zigzag
            DiamondString("ddd        ddd",           3, 0);
            DiamondString(" d          d ",           3, 0);
            
            
            // PlatSpikes takes column, row, section and value; the row 32 and row 37 spikes share
            // rows with the section 0 blocks at (0, 32) and along row 37.
            PlatSpikes(6, 27, 0, 0);   //speed zigzag
            PlatSpikes(10, 27, 0, 0);

            PlatSpikes(0, 32, 0, 0); //level 3.2 
            PlatSpikes(1, 32, 0, 0);
            PlatSpikes(2, 32, 0, 0);
            
            PlatSpikes(11, 37, 0, 0);

            PlatSpikes(12, 37, 0, 0);
            PlatSpikes(17, 37, 0, 0);
            PlatSpikes(18, 37, 0, 0);
            
            PlatSpikes(14, 42, 1, 75); //pat: 3.2
            PlatSpikes(15, 42, 1, 75);

            PlatSpikes(8, 61, 1, 0); //drop: 3.2
            PlatSpikes(21, 61, 1, 0);

            PlatSpikes(25, 73, 1, 0);
            PlatSpikes(27, 73, 1, 0);

            
            PlatSpikes(26, 81, 2, 75);
            
            PlatSpikes(13, 136, 3, 0); //big zig
            PlatSpikes(16, 136, 3, 0);

            // The first argument fits the section bands as a row does: 16 with section 0, 59 and
            // 75 with 1, 128 with 3; the calls are not in row order.
            FireballShooterR(75, 1, 0);      //Level 3.2
            FireballShooterR(128, 3, 15);
            FireballShooterR(16, 0, 40);
            FireballShooterR(59, 1, 0);
            
            // Both paralyzers pass 4 as the third argument, and their sections 2 and 3 match rows
            // 82 and 118.
            PlatParalyzer(9, 82, 4, 2, 75); //3.2
            PlatParalyzer(24, 118, 4, 3, 45); //level 3.3

            // PlatPowerUp takes the kind, column, row, section and value; this Shield shares value
            // 60 with the row 9 vanishing platforms and row 13 diamonds.
            PlatPowerUp(PowerUp.Shield, 14, 11, 0, 60);
                // The power-up is shifted 16 to the right, half a cell.
                el[els - 1].pos.X += 16;
            PlatPowerUp(PowerUp.Laser, 29, 26, 0, 0);
            PlatPowerUp(PowerUp.Drone, 14, 46, 1, 75);
                // Because the index is els - 1, the shift lands on whatever element is in that
                // slot when the line runs, so it must stay directly after the PlatPowerUp it
                // adjusts; another element-adding call in between would move the wrong element.
                el[els - 1].pos.X += 16;
            PlatPowerUp(PowerUp.Multishot, 26, 77, 1, 0);
            PlatPowerUp(PowerUp.Multishot, 14, 83, 2, 75);
            PlatPowerUp(PowerUp.BigBoomer, 1, 109, 2, 0);
                el[els - 1].pos.X += 16;
            PlatPowerUp(PowerUp.Shield, 27, 123, 3, 30);

            // Safety nets take only a row and a flag, with no column or section; the rows are
            // listed in ascending order from 9 to 126.
            PlatSafetyNet(9, true);
            PlatSafetyNet(19, false);
            PlatSafetyNet(37, false);
            PlatSafetyNet(47, true);
            PlatSafetyNet(57, true);
            PlatSafetyNet(73, true);   
            PlatSafetyNet(91, false);
            PlatSafetyNet(100, true);
            PlatSafetyNet(112, false);
            PlatSafetyNet(126, true);

            // The portal sits on row 138 in section 3, between the big zig spikes on row 136 and
            // the speed zigzag diamonds on row 141.
            this.addPortal(14, 138, 3, 0);
            calnoNor.audioHandler.SetAndStartBackSong("stiletto");
        }
    }
}
