/*
 * Builds level 5 entirely in its constructor: a background visual, five enemy armadas, orange
 * block platforms of four sizes, diamond patterns drawn row by row from strings, hazards, falling
 * balls, power-ups, paired safety nets and one exit portal, then starts the background song. Most
 * placement calls take an x,y pair followed by two more numbers. Several calls depend on the call
 * before them: Obj selects the block that later PlatEl calls place, DiamondString rows without
 * coordinates follow the last row that had them, and two power-ups are moved through the last
 * entry of el.
 */
using BelvoMex;
using BelvoMex.Game2D;
using BelvoMex.Game2D.Platformer;

using Microsoft.Xna.Framework;

using Microsoft.Xna.Framework.Graphics;

namespace DalneLor
{
    /// <summary>
    /// Declares no members beyond a constructor, so the level's content comes entirely from the
    /// calls made there.
    /// </summary>
    public class Level_5 : PlatformerLevelMaker
    {
        /// <summary>
        /// gameSlotNum and loadScreen go straight to the base constructor and are not used again
        /// here.
        /// </summary>
        public Level_5(CalnoNorGame game, int gameSlotNum, LoadScreen loadScreen) : base(game, gameSlotNum, loadScreen)
        {
            // The 5 passed to the background visual matches this level's number and its name
            // string.
            permanentVis = new DalneLor.Visualizations.Vis_bak(calnoNor, 5);

            levelNameString = "LEVEL 5";

            // Every armada shares the camera, both grid sizes, player one's difficulty and the
            // game's random source. They differ in type, in the third numeric argument (0, 41, 77,
            // 119, 159, ascending in list order) and in the final argument, which counts up from
            // 22 to 26.
            enemyArmada.Add(new Armada_PatrollersArmorRow(calnoNor, 0, 1, 0, cam, gridSize, shipGridSize, calnoNor.player[0].diff, calnoNor.rn, 22));
            enemyArmada.Add(new Armada_PatrollersDroppers(calnoNor, 0, 1, 41, cam, gridSize, shipGridSize, calnoNor.player[0].diff, calnoNor.rn, 23));
            enemyArmada.Add(new Armada_PatrollerDropperCluster(calnoNor, 0, 1, 77, cam, gridSize, shipGridSize, calnoNor.player[0].diff, calnoNor.rn, 24));
            enemyArmada.Add(new Armada_LMG(calnoNor, 0, 1, 119, cam, gridSize, shipGridSize, calnoNor.player[0].diff, calnoNor.rn, 25));
            enemyArmada.Add(new Armada_PatrollerDropperCluster2(calnoNor, 0, 1, 159, cam, gridSize, shipGridSize, calnoNor.player[0].diff, calnoNor.rn, 26));

            //********** OBJECTS************************

            Obj("WorldElements\\ani_block_orange10", 1, 20, 1, 2);
            //0
            PlatEl(new int[] { -5, 0, 5, 0, 15, 0, 25, 0, 0, 5, 20, 5 });

            // Each array holds an even count of values, matching the x,y form of the single-block
            // overload. The trailing comments label several of the two trailing numbers, for
            // example 1,0 as 1 and 2,0 as 2.
            PlatEl(new int[] { 0, 25, 9, 41 }, 0, 0);

            PlatEl(new int[] { 0, 61, 20, 77 }, 1, 0);//1

            // This overload places one block at a single x,y with its two trailing values. It
            // still uses the orange10 sprite selected above.
            PlatEl(10, 97, 2, 20);//2
            PlatEl(new int[] { 0, 102, 20, 102 }, 2, 0);
            PlatEl(8, 124, 3, 75);

            PlatEl(new int[] { 10, 179, 20, 179 }, 4, 0);//4


            // From here on PlatEl places orange5 blocks until the next Obj call switches the
            // sprite.
            Obj("WorldElements\\ani_block_orange5", 1, 20, 1, 2);
            PlatEl(new int[] { 6, 10, 19, 10 }, 0, 75);//7.5
            PlatEl(new int[] { 8, 15, 17, 15 }, 0, 50);//5
            // This uses the same coordinates and trailing values, 11,20 with 0,25, as the first
            // orange4 pair placed below.
            PlatEl(new int[] { 11, 20 }, 0, 25);

            // Twenty values give ten placements in rows at y 65, 69, 73 and 77. Their x values
            // alternate between 5,15,25 and 0,10,20 from row to row, so the rows are staggered.
            PlatEl(new int[] { 5, 65, 15, 65, 25, 65,
                        0, 69, 10, 69, 20, 69,
                        5, 73, 15, 73, 25, 73,
                        0, 77, 15, 77}, 1, 0);//1

            PlatEl(new int[] { 4, 92, 21, 92 }, 2, 40);//2

            PlatEl(12, 139, 3, 15);//3
            // Four placements run x 16, 22, 21, 17 while y climbs from 143 to 159.
            PlatEl(new int[] { 16, 143, 22, 147, 21, 155, 17, 159 }, 3, 0);//3

            Obj("WorldElements\\ani_block_orange4", 1, 20, 1, 2);
            PlatEl(new int[] { 11, 20, 15, 20 }, 0, 25);
            PlatEl(new int[] { 11, 29, 7, 33, 3, 37, 0, 41 }, 0, 0); //0
            PlatEl(new int[] { 2, 46, 6, 46 }, 1, 80);
            // Three vanishing platforms sit four apart, at x 18, 22 and 26 and y 46, all with the
            // trailing pair 1,60.
            VanishingPlat(18, 46, 1, 60);
            VanishingPlat(22, 46, 1, 60);
            VanishingPlat(26, 46, 1, 60);
            PlatEl(new int[] { 20, 51, 24, 51 }, 1, 40);
            PlatEl(23, 56, 1, 20);
            PlatEl(new int[] { 10, 61, 14, 61, 18, 61, 26, 61 }, 1, 0);
            PlatEl(new int[] { 8, 106, 18, 106, 4, 110, 22, 110, 0, 114, 26, 114, 3, 119, 23, 119 }, 2, 0); //2
            PlatEl(18, 124, 3, 75); //3
            // Pairs with the orange3 block placed later at x 27 on the same y 129 with the same
            // trailing values 4,45.
            PlatEl(23, 129, 4, 45);
            PlatEl(new int[] { 26, 151, 0, 159, 4, 159, 8, 159 }, 3, 0);
            VanishingPlat(5, 175, 4, 15);



            // The remaining PlatEl calls place orange3 blocks.
            Obj("WorldElements\\ani_block_orange3", 1, 20, 1, 2);
            PlatEl(new int[] { 10, 25, 13, 25 }, 0, 0); //0
            PlatEl(new int[] { 0, 13, 27, 13 }, 0, 25); //0
            PlatEl(new int[] { 9, 77, 12, 77 }, 1, 0);
            PlatEl(new int[] { 2, 82, 12, 82, 22, 82 }, 2, 80); //2
            PlatEl(new int[] { 7, 87, 17, 87 }, 2, 60);
            PlatEl(new int[] { 10, 102, 17, 102 }, 2, 0);
            PlatEl(new int[] { 0, 129, 3, 129 }, 3, 60);
            PlatEl(27, 129, 4, 45);
            PlatEl(new int[] { 6, 134, 9, 134 }, 3, 30);
            // These four calls step their second trailing value down 75, 60, 45, 30 as y goes from
            // 163 to 171.
            PlatEl(new int[] { 12, 163, 15, 163 }, 4, 75);
            PlatEl(new int[] { 3, 163, 6, 163, 21, 163, 24, 163 }, 4, 60);
            PlatEl(new int[] { 7, 167, 10, 167, 17, 167, 20, 167 }, 4, 45);
            PlatEl(new int[] { 12, 171, 15, 171 }, 4, 30);
            VanishingPlat(9, 175, 4, 15);
            //********** PLATFORMS ************************

            //Rocket Plats
            DiamondString("   dd   ", 11, 13, 0, 75);

            DiamondString("  dddd  ", 0, 75);
            DiamondString(" d dd d ", 0, 75);
            DiamondString("d  dd  d", 0, 75);
            DiamondString("   dd   ", 0, 75);
            DiamondString("   dd   ", 0, 75);
            DiamondString("   dd   ", 0, 75);
            DiamondString("   dd   ", 0, 75);
            DiamondString("   dd   ", 0, 75);
            DiamondString("   dd   ", 0, 75);
            DiamondString("   dd   ", 0, 75);
            DiamondString("   dd   ", 0, 75);
            DiamondString("   dd   ", 0, 75);

            // A call with its own x,y starts a new run of rows, here at x 0, y 16, with a diamond
            // at each end of the row.
            DiamondString("d                            d", 0, 16, 0, 25);
            DiamondString("dd                          dd", 0, 25);
            DiamondString("ddd                        ddd", 0, 25);
            // This call gives x 0, y 40 and a new trailing pair 0,0, which starts a separate run
            // even though the rows just above used 0,25.
            DiamondString("d                          ", 0, 40, 0, 0);
            DiamondString("d                          ", 0, 0);
            DiamondString("d                        d ", 0, 0);
            DiamondString("d                       ddd", 0, 0);
            DiamondString("d   d                    d ", 0, 0);
            DiamondString("d   d                      ", 0, 0);
            DiamondString("d   d                    d ", 0, 0);
            DiamondString("d   d                   ddd", 0, 0);
            DiamondString("d   d   d                d ", 0, 0);
            DiamondString("d   d   d                  ", 0, 0);
            DiamondString("d   d   d                d ", 0, 0);
            DiamondString("d   d   d               ddd", 0, 0);
            DiamondString("d   d   d   d            d ", 0, 0);
            DiamondString("d   d   d   d              ", 0, 0);
            DiamondString("d   d   d   d              ", 0, 0);

            // Each row moves its diamonds one character, so the nine rows form a zigzag, all
            // sharing the trailing pair 1,60.
            DiamondString("   d ", 12, 51, 1, 60);
            DiamondString("  d  ", 1, 60);
            DiamondString(" d   ", 1, 60);
            DiamondString("ddd  ", 1, 60);
            DiamondString(" ddd ", 1, 60);
            DiamondString("  ddd", 1, 60);
            DiamondString("   d ", 1, 60);
            DiamondString("  d  ", 1, 60);
            DiamondString(" d   ", 1, 60);


            DiamondString(" d                     ", 0, 66, 1, 0);
            DiamondString("ddd         d         d", 1, 0);
            DiamondString(" d                     ", 1, 0);
            // These two calls repeat one string with their own coordinates, x 7, y 69 and x 2, y
            // 73, instead of following the row above.
            DiamondString("d         d         d", 7, 69, 1, 0);
            DiamondString("d         d         d", 2, 73, 1, 0);
            DiamondString(" d ", 27, 76, 1, 0);
            DiamondString("d d", 1, 0);
            DiamondString(" d ", 1, 0);

            //2
            DiamondString("d                        d", 2, 83, 2, 80);
            // The row at y 87 is given coordinates, the next row follows it, and then y 90 is set
            // explicitly again.
            DiamondString("d                        d", 2, 87, 2, 80);
            DiamondString("d                        d", 2, 80);
            DiamondString("d                        d", 2, 90, 2, 80);
            // This run starts at x 10, y 96, and each following row shares the trailing pair 2,40.
            DiamondString("    dd    ", 10, 96, 2, 40);
            DiamondString("   d  d   ", 2, 40);
            DiamondString("ddd    ddd", 2, 40);
            DiamondString(" d  dd  d ", 2, 40);
            DiamondString("  d    d  ", 2, 40);
            DiamondString("   d  d   ", 2, 40);
            DiamondString("  dddddd  ", 2, 40);
            DiamondString(" ddd  ddd ", 2, 40);
            DiamondString("dd      dd", 2, 40);

            DiamondString("  d      dd        dd      d  ", 0, 107, 2, 0);
            DiamondString(" ddd                      ddd ", 2, 0);
            DiamondString("  d                        d  ", 2, 0);
            DiamondString("              dd              ", 2, 0);
            DiamondString("d   d         dd         d   d", 2, 0);
            DiamondString("              dd              ", 2, 0);
            DiamondString("           d  dd  d           ", 2, 0);
            DiamondString("            d dd d            ", 2, 0);
            DiamondString("             dddd             ", 2, 0);
            DiamondString("              dd              ", 2, 0);

            DiamondString("dd                dd", 5, 111, 2, 0);
            DiamondString(" d ", 0, 123, 2, 0);
            DiamondString("ddd", 2, 0);
            DiamondString(" d ", 2, 0);
            DiamondString("dd", 14, 127, 3, 75);
            DiamondString("dd", 3, 75);
            DiamondString("dd", 3, 75);
            DiamondString(" d        d ", 9, 130, 3, 60);
            DiamondString("d d      d d", 3, 60);
            DiamondString("d d d", 24, 134, 3, 45);
            DiamondString(" ddd ", 3, 45);
            DiamondString("ddddd", 3, 45);
            DiamondString(" ddd ", 3, 45);
            DiamondString("d d d", 3, 45);
            DiamondString(" d ", 2, 138, 3, 30);
            DiamondString("ddd", 3, 30);
            DiamondString(" d ", 3, 30);
            DiamondString("  ddddd", 13, 151, 3, 0);
            DiamondString("     dd", 3, 0);
            DiamondString("    d d", 3, 0);
            DiamondString("   d  d", 3, 0);
            DiamondString("  d   d", 3, 0);
            DiamondString(" d     ", 3, 0);
            DiamondString("d      ", 3, 0);
            DiamondString(" d ", 0, 166, 4, 60);
            DiamondString("ddd", 4, 60);
            DiamondString(" d ", 4, 60);
            DiamondString("d    d", 12, 166, 4, 45);
            DiamondString(" d  d ", 4, 45);
            DiamondString("  dd  ", 4, 45);
            DiamondString(" d          d ", 8, 171, 4, 45);
            DiamondString("ddd        ddd", 4, 45);
            DiamondString(" d          d ", 4, 45);
            DiamondString("  dd  ", 12, 174, 4, 30);
            DiamondString(" d  d ", 4, 30);
            DiamondString("d dd d", 4, 30);
            // One row of seven diamonds at x 5, y 176 sits next to the vanishing platforms at x 5
            // and 9, y 175.
            DiamondString("ddddddd", 5, 176, 4, 15);
            DiamondString("      d           d ", 10, 184, 4, 0);
            DiamondString("       d         ddd", 4, 0);
            DiamondString("ddddddddd         d ", 4, 0);
            DiamondString("       d            ", 4, 0);
            DiamondString("      d             ", 4, 0);

            // Unlike the other hazards, FireballShooterR takes a single coordinate, 107, before
            // the trailing pair.
            FireballShooterR(107, 2, 0);
            // The three paralyzers at y 26 sit at x 3, 7 and 11, and their third argument falls 9,
            // 5, 1 as x rises.
            VPlatParalyzer(3, 26, 9, 0, 0);
            VPlatParalyzer(7, 26, 5, 0, 0);
            VPlatParalyzer(11, 26, 1, 0, 0);
            VPlatParalyzer(5, 62, 1, 1, 0);
            VPlatParalyzer(9, 62, 1, 1, 0);
            VPlatParalyzer(15, 62, 1, 1, 0);
            VPlatParalyzer(19, 62, 1, 1, 0);
            VPlatParalyzer(15, 66, 5, 1, 0);
            VPlatParalyzer(19, 66, 5, 1, 0);


            //**** FALLBALLS *****************
            FallBallR(0, 45, 0, 0);

            // Balls come in pairs that share y and trailing values: FallBallR at x 0 and FallBallL
            // at the far x, 20 or 28.
            FallBallR(0, 76, 1, 0);
            FallBallL(20, 76, 1, 0);

            FallBallR(0, 118, 2, 0);
            FallBallL(28, 118, 2, 0);

            FallBallL(28, 156, 3, 0);
            FallBallR(0, 162, 3, 0);

            FallBallR(6, 180, 4, 15);


            // PlatPowerUp takes the power-up kind, x, y and the trailing pair.
            PlatPowerUp(PowerUp.Drone, 14, 14, 0, 75);
            // Moves the element just added by PlatPowerUp 16 units to the right. This relies on
            // that call having appended it as the last entry of el, so nothing may be placed
            // between these two lines.
            el[els - 1].pos.X += 16f;
            PlatPowerUp(PowerUp.Multishot, 1, 27, 0, 0);
            PlatPowerUp(PowerUp.BigBoomer, 28, 44, 0, 0);

            PlatPowerUp(PowerUp.Shield, 28, 75, 1, 0);
            PlatPowerUp(PowerUp.Multishot, 2, 91, 2, 80);
            PlatPowerUp(PowerUp.Multishot, 27, 91, 2, 80);
            PlatPowerUp(PowerUp.Laser, 14, 109, 2, 0);
            // Same shift for the laser power-up, which also must come straight after the call that
            // adds it.
            el[els - 1].pos.X += 16f;
            PlatPowerUp(PowerUp.Drone, 19, 137, 3, 45);
            PlatPowerUp(PowerUp.Shield, 1, 178, 4, 15);

            //**** SAFETY NETS *****************
            PlatSafetyNet(13, true);
            // Nets come in true/false pairs at ascending y: 13 to 25, 41 to 61, 82 to 97, 110 to
            // 119, and 143 to 159.
            PlatSafetyNet(25, false);
            PlatSafetyNet(41, true);
            PlatSafetyNet(61, false);
            PlatSafetyNet(82, true);
            PlatSafetyNet(97, false);

            PlatSafetyNet(110, true);
            PlatSafetyNet(119, false);
            PlatSafetyNet(143, true);
            PlatSafetyNet(159, false);

            // The level's single portal is at x 25, y 181 in the 4,0 section and is added after
            // the other elements.
            addPortal(25, 181, 4, 0);

            // The song starts last, once every element is built.
            calnoNor.audioHandler.SetAndStartBackSong("gavel");
        }
    }
}
