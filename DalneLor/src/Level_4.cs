/*
 * Builds level 4 entirely in its constructor: it sets the background visualization and level name,
 * registers five enemy armadas, then places content through a long run of inherited calls (PlatEl
 * arrays, vanishing and blower platforms, diamond strings, spikes, fireball shooters, paralyzers,
 * power-ups, safety nets and a portal) before starting the background song. The value
 * player[0].diff is passed to every armada and decides whether one extra diamond block is placed.
 * A separate Spikes element carries a fixed movement script queued in its constructor.
 */
using Microsoft.Xna.Framework;
using BelvoMex;
using BelvoMex.Game2D;
using BelvoMex.Game2D.Platformer;

namespace DalneLor
{
    public class Level_4 : PlatformerLevelMaker    //lvl 4: dual enemies
    {
        public Level_4(CalnoNorGame game, int gameSlotNum, LoadScreen loadScreen)
            : base(game, gameSlotNum, loadScreen)
        {
            permanentVis = new Visualizations.Vis_bak(calnoNor, 4);
            levelNameString = "LEVEL 4";

            // Armadas are added in this order, with fourth arguments 0, 37, 66, 98, 135 and last
            // arguments 17 to 21, one higher each. Later placements repeat some of these offsets
            // as literals, such as VanishingPlat at 98 and safety nets at 37, 66 and 98, so
            // changing an offset here does not move them.
            enemyArmada.Add(new Armada_ArmoredFortress(calnoNor, 0, 1, 0, cam, gridSize, shipGridSize,
                    calnoNor.player[0].diff, calnoNor.rn, 17)); //Level 4.1
            enemyArmada.Add(new Armada_PatrollersDroppers(calnoNor, 0, 1, 37, cam, gridSize, shipGridSize,
                    calnoNor.player[0].diff, calnoNor.rn, 18));
            enemyArmada.Add(new Armada_3Martinis(calnoNor, 0, 1, 66, cam, gridSize, shipGridSize, 
                    calnoNor.player[0].diff, calnoNor.rn, 19));
            enemyArmada.Add(new Armada_Oval(calnoNor, 0, 1, 98, cam, gridSize, shipGridSize, 
                    calnoNor.player[0].diff, calnoNor.rn, 20));
            enemyArmada.Add(new Armada_BigZ(calnoNor, 0, 1, 135, cam, gridSize, shipGridSize, 
                    calnoNor.player[0].diff, calnoNor.rn, 21));
                    
//  BLOCKS / PLATSTART BLOCKS
            Obj("WorldElements\\ani_block_yellow10", 1, 20, 1, 2);   //start 4.1
            // The array here is four x,y pairs on row 0, with x -5, 5, 15, 25 stepping by 10 from
            // left of 0; later PlatEl calls pass one or two ints after the array.
            PlatEl(new int[] { 
                -5, 0,
                 5, 0,
                15, 0,
                25, 0 });
            PlatEl(new int[] {                  //arm+pat+drop
                10, 15,
                50,  0,
                25,  0,
                10, 25,
                10, 14,
                37,  0 }, 0);
            PlatEl(new int[] {                  //3mtn
                 9, 42, 
                80, 10,
                52, 20 }, 1);
            VanishingPlat(20, 98, 2, 0);        //ova
            // These 15 values divide into threes but not twos, and the line breaks do not follow
            // the groups: read in threes they are (10,113,20), (10,122,0), (20,122,0), (10,130,0),
            // (20,130,0), so the second value of each group steps 113, 122, 122, 130, 130.
            PlatEl(new int[] {                  //bigZ
                 10, 113,
                 20, 10, 122,  0,
                 20, 122,  0, 10, 130,  0,
                 20, 130,  0 }, 3);
            PlatEl(new int[] {
                 10, 140, 75,
                  0, 145, 50,
                 20, 145, 50,
                 11, 155,  0 }, 4);

            // From here each Obj call opens a group with another asset path (yellow5, yellow4,
            // yellow3, yellow5, yellow3), and calls sit under the Obj call before them, so moving
            // one across an Obj line puts it in another group.
            Obj("WorldElements\\ani_block_yellow5", 1, 20, 1, 2);
            PlatEl(new int[] {                  //arm+pat+drop
                 5,  20,
                20,  20 }, 0, 25);
            PlatEl(new int[] {                  //3mtn
                 0, 66,  25, 66 }, 1, 0);
            VanishingPlat(12, 98, 2, 0);        //ova
            PlatEl(new int[] {                  //bigZ
                  5, 122,  0,
                  5, 130,  0 }, 3);
            Obj("WorldElements\\ani_block_yellow4", 1, 20, 1, 2);
            PlatEl(new int[] {                  //arm
                 0, 10,  4, 10, 22, 10, 26, 10 }, 0, 75);
            // Twenty-seven values read as nine triples: five at y 47 (x 0 and 6 with 60; x 18, 22
            // and 26 with 40) and four at y 57 (x 2, 6, 20, 24) with 0.
            PlatEl(new int[] {                  //pat+drop
                 0, 47, 60,  6, 47, 60, 18, 47, 40, 22, 47, 40, 26, 47, 40,
                 2, 57,  0,  6, 57,  0, 20, 57,  0, 24, 57,  0 }, 1);
            PlatEl(new int[] {                  //3mtn
                 9, 81, 25, 13, 81, 25, 17, 81, 25,  0, 86,  0,  4, 86, 0,  8, 86, 0 }, 2);
            PlatEl(new int[] {                  //ova
                0, 103,  80, 4, 103, 80, 8, 103, 80, 18, 103, 60, 22, 103, 60, 26, 103, 60,
                 0, 126,  0, 4, 126,  0 }, 3);
            PlatEl(new int[] {                  //bigZ
                7, 150, 25, 10, 150, 25, 17, 150, 25, 20, 150, 25 }, 4);

            Obj("WorldElements\\ani_block_yellow3", 1, 20, 1, 2);    //sides
            // Six pairs on y 5 at x 3, 6, 12, 15, 21, 24, mirrored about 13.5 since each outer
            // pair sums to 27; most side placements below keep this mirror, such as 5/22, 8/19 and
            // 3/24.
            PlatEl(new int[] {  3,  5, 6, 5, 12,  5, 15, 5, 21, 5, 24, 5 });
            VanishingPlat(0, 29, 0, 0);        //arm
            VanishingPlat(3, 29, 0, 0);
            PlatEl(new int[] {                  //pat+drop
                5,  71, 75, 8,  71, 75, 19, 71, 75, 22, 71, 75,
                2,  76, 50, 5,  76, 50, 22, 76, 50, 25, 76, 50 }, 2);
            PlatEl(new int[] {                  //bigZ
                  3, 118,   0, 6, 118, 0, 21, 118,   0, 24, 118, 0,
                 12, 126,   0, 15, 126,   0 }, 3);
            VanishingPlat(22, 126, 3, 0);   //ova
            VanishingPlat(25, 126, 3, 0);
            VanishingPlat(3, 135, 3, 0);
            VanishingPlat(6, 135, 3, 0);
            VanishingPlat(21, 135, 3, 0);
            VanishingPlat(24, 135, 3, 0);

            Obj("WorldElements\\ani_block_yellow5", 1, 20, 1, 2);
            // Each R/L blower pair puts the R variant at the smaller x: 5 and 20 on y 62, and 2
            // and 7 on the neighbouring rows 90 and 94.
            BlowerPlatRWithEmitter(5, 62, 5, 1, 0);         //pat+drop
            BlowerPlatLWithEmitter(20, 62, 5, 1, 0);
            BlowerPlatRWithEmitter(2, 90, 5, 2, 0);    //ova
            BlowerPlatLWithEmitter(7, 94, 5, 2, 0);

            Obj("WorldElements\\ani_block_yellow3", 1, 20, 1, 2);
            // Each plain blower has a WithEmitter partner on the same row 3 to its left (10/7 on
            // 33, 6/3 and 24/21 on 108). The WithEmitter form takes one more int than the plain
            // call, 6 here and 5 in the group above, placed before the ints the two share.
            BlowerPlatL(10, 33, 0, 0);              //arm
            BlowerPlatLWithEmitter(7, 33, 6, 0, 0);
            BlowerPlatR(6, 108, 3, 40);              //bigZ
            BlowerPlatRWithEmitter(3, 108, 6, 3, 40);
            BlowerPlatL(24, 108, 3, 40);
            BlowerPlatLWithEmitter(21, 108, 6, 3, 40);

//NEW PATTERN BLOCKS

            DiamondString("    dd    ",    10, 20, 0,  50);    //pat+drop
            // Calls with x and y open a run; the three-argument calls after them carry no
            // coordinates and continue it. The strings of a run use only d and spaces and share
            // one width, ten characters here.
            DiamondString("    dd    ",     0,  50);           //arm
            DiamondString("  d dd d  ",     0,  50);
            DiamondString(" d  dd  d ",     0,  50);
            DiamondString("d   dd   d",     0,  50);

            DiamondString("     d                    ", 2, 24, 0,  25);  //ova
            DiamondString("    ddd                   ", 0,  25);
            DiamondString("     d                    ", 0,  25);
            DiamondString("                          ", 0,  25);
            DiamondString("                          ", 0,  25);
            DiamondString(" d                      d ", 0,  25);
            DiamondString("ddd                    ddd", 0,  25);
            DiamondString("ddd", 0, 27,   0,   0);
            DiamondString("ddd", 0,        0);
            DiamondString("dd",  4, 46, 1,  80);          //3mtn
            DiamondString("dd",              1,  80);
            DiamondString("dd",              1,  80);
            DiamondString("dd",              1,  80);
            DiamondString("dd",              1,  80);
            DiamondString("dd",              1,  80);

            DiamondString("  d  ",       25, 43, 1,  80);          //3mtn
            DiamondString(" ddd ",              1,  80);
            DiamondString("ddddd",              1,  80);
            DiamondString(" ddd ",              1,  80);
            DiamondString("  d  ",              1,  80);

            DiamondString("d      d",        1,  51, 1, 60);     //3mtn
            DiamondString(" d    d ",         1,  60);
            DiamondString("d      d",         1,  60);

            DiamondString(" d ",          27,  56, 1, 0);
            DiamondString("ddd",                1,  0);
            DiamondString(" d ",                1,  0);
            
            DiamondString("  d    d  ",      10,  59, 1, 0);    //pat
            DiamondString(" d      d ",        1,   0);
            DiamondString("d        d",        1,   0);
            DiamondString(" d      d ",        1,   0);
            DiamondString("  d    d  ",        1,   0);

            DiamondString("  d                    d  ",  2, 62, 1, 0); //drop
            DiamondString(" d                      d ",   1,   0);
            DiamondString("d                        d",   1,   0);
            DiamondString("  dd  ",     12, 67,          1,   0); //3mtn
            DiamondString(" d  d ",                        1,   0);
            DiamondString("d    d",                        1,   0);
            DiamondString("dddddd",                        1,   0);

            DiamondString("dddd", 13, 73, 2, 75);
            DiamondString("d  d",          2, 75);
            DiamondString("d  d",          2, 75);
            DiamondString("dddd",          2, 75);
            
            DiamondString("d                            d", 0, 80, 2, 50); //ova
            DiamondString("d             dd             d",   2,  50);
            DiamondString("d            d  d            d",   2,  50);
            DiamondString("             d  d             ",   2,  50);
            DiamondString("              dd              ",   2,  50);

            DiamondString("    dd    ", 10, 87, 2, 25); //ova
            DiamondString("    dd    ",      2, 25);
            DiamondString("    dd    ",      2, 25);
            DiamondString("          ",      2, 25);
            DiamondString("  d    d  ",      2, 25);
            DiamondString("d        d",      2, 25);
            // Only player[0].diff is tested: values 0 and 3 skip this seven-row block, while any
            // other value, such as 1 or 2, adds it; the armadas above receive the same value.
            if (calnoNor.player[0].diff != 0 && calnoNor.player[0].diff != 3) // if not easy or MHH mode
            {
                DiamondString("   d   ", 22, 97, 2, 0); //ova
                DiamondString("  ddd  ",      2, 0);
                DiamondString(" ddddd ",      2, 0);
                DiamondString("ddddddd",      2, 0);
                DiamondString(" ddddd ",      2, 0);
                DiamondString("  ddd  ",      2, 0);
                DiamondString("   d   ",      2, 0);
            }
            DiamondString("  dd                dd  ", 3, 111, 3, 40); //bigZ
            DiamondString("           dd           ",      3, 40);
            DiamondString("d    d    d  d    d    d",      3, 40);
            DiamondString("         d    d         ",      3, 40);
            DiamondString("         d    d         ",      3, 40);
            DiamondString("          d  d          ",      3, 40);
            DiamondString("           dd           ",      3, 40);

            DiamondString(" d      d ",      10, 115, 3, 20);    //bigZ
            DiamondString("ddd    ddd",               3, 20);
            
            // Unlike earlier runs, the coordinate calls in this block step y downward, 129, 124,
            // 121, 119, before jumping to 138, so the list order here does not follow y.
            DiamondString("                 dddddddd ", 4, 129, 3, 0);    //bigZ
            DiamondString("                 dddddddd ",	3,   0);
            DiamondString("                  d     d ", 4, 124, 3, 0);
            DiamondString("                 ddd   ddd",	3,   0);
            DiamondString(" dd                dd     ", 4, 121, 3, 0);
            DiamondString("d  d              d  d    ", 4, 119, 3, 0);
            DiamondString("d    d            d    d",    3, 138, 3, 0);
            DiamondString(" d  d              d  d ",   3, 0);
            DiamondString("  dd                dd  ",   3, 0);
            
            DiamondString("d  d  dddd", 10, 148, 4, 50); //bigZ
            DiamondString("d  d  d  d",        4, 50);
            DiamondString("d  d  dddd",        4, 50);
            DiamondString("d  d  d   ",        4, 50);
            DiamondString("dddd  d   ",        4, 50);
            
            DiamondString(" d             d ",     8, 159, 4, 0); //bigZ
            DiamondString("ddd           ddd",       4, 0);     
            DiamondString(" d             d ",       4, 0);

            // x runs 12 through 17, six spikes on row 126 spanning the entries at x 12 and 15 on
            // that row in the yellow3 PlatEl above.
            for (int x = 12; x < 18; x++)       //bigZ
            {
                PlatSpikes(x, 126, 3, 0);
            }

            // Shooter x values rise from 27 to 152 while the second int never decreases, running 0
            // through 4; only the last three pass a nonzero third int, 75, 50, 25.
            FireballShooterL(27, 0, 0);
            FireballShooterR(59, 1, 0);
            FireballShooterL(64, 1, 0);
            FireballShooterR(88, 2, 0);
            FireballShooterR(120, 3, 0);
            FireballShooterL(124, 3, 0);
            FireballShooterR(129, 3, 0);
            FireballShooterL(142, 4, 75);
            FireballShooterR(147, 4, 50);
            FireballShooterL(152, 4, 25);

            // Paralyzers sit two on row 26, two on 58, four on 87 and three on 123 at x 7, 12, 17,
            // five apart.
            VPlatParalyzer(8, 26, 5, 0, 0);     //arm
            VPlatParalyzer(15, 26, 9, 0, 0);
            VPlatParalyzer(7, 58, 2, 1, 0);     //pat+drop
            VPlatParalyzer(22, 58, 2, 1, 0);
            VPlatParalyzer(2, 87, 1, 2, 0);    //ova
            VPlatParalyzer(6, 87, 1, 2, 0);
            VPlatParalyzer(7, 87, 5, 2, 0);      
            VPlatParalyzer(11, 87, 5, 2, 0);
            VPlatParalyzer(7, 123, 1, 3, 0);   //bigZ
            VPlatParalyzer(12, 123, 1, 3, 0);
            VPlatParalyzer(17, 123, 1, 3, 0);

            PlatPowerUp(PowerUp.Drone, 3, 23, 0, 25); //arm
            PlatPowerUp(PowerUp.Shield, 14, 35, 0, 0);
            PlatPowerUp(PowerUp.Multishot, 4, 40, 1, 80);   //pat+drop
                // After this PlatPowerUp, the entry of el at index els - 1 gets its pos moved 16
                // in X; the Vector2 forms below move it by (16, -16) in one step.
                el[els - 1].pos.X += 16;
            PlatPowerUp(PowerUp.Multishot, 14, 55, 1, 20);  
                el[els - 1].pos.X += 16;
            PlatPowerUp(PowerUp.Laser, 14, 77, 2, 50);     //ova
                el[els - 1].pos += new Vector2(16, -16);
            PlatPowerUp(PowerUp.BigBoomer, 28, 90, 2, 0);
            PlatPowerUp(PowerUp.Drone, 14, 107, 3, 40);    //bigZ
                el[els - 1].pos += new Vector2(16, -16);
            PlatPowerUp(PowerUp.Shield, 25, 124, 3, 0);
            PlatPowerUp(PowerUp.Multishot, 5, 142, 4, 75);

            //safetynets
            PlatSafetyNet(10, true);    
            // With the call above, eleven nets sit at rising positions 10 to 150, the flag
            // alternating from true; 37, 66 and 98 match armada offsets.
            PlatSafetyNet(25, false);   
            PlatSafetyNet(37, true);   
            PlatSafetyNet(52, false);   
            PlatSafetyNet(66, true);   
            PlatSafetyNet(81, false);   
            PlatSafetyNet(98, true);   
            PlatSafetyNet(113, false);   
            PlatSafetyNet(130, true);   
            PlatSafetyNet(140, false);  
            PlatSafetyNet(150, true);

            this.addPortal(15, 157, 4, 0);

            // The background song is started last, after every element and the portal have been
            // added.
            calnoNor.audioHandler.SetAndStartBackSong("contrast");
        }
    }

    /// <summary>
    /// The constructor passes Vector2.Zero and queues the whole motion: (0,4) toward 8, a 50 pause,
    /// then (0,-4) toward -24. If each move runs until its target, the outbound leg takes 2 steps
    /// and the return 8, so the return ends 24 past the start.
    /// </summary>
    class Spikes : PlatformerWorldElement
    {
        public Spikes(CalnoNorGame game, GameObj2D gameObj) 
            : base (game, gameObj, Vector2.Zero)
        {
            addMove(0.0f, 4.0f);
            addMoveTo(0.0f, 8.0f);
            addMovePause(50.0f);
            addMove(0.0f, -4.0f);
            addMoveTo(0.0f, -24.0f);
        }
    }
}
