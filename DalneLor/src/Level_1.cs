/*
 * Builds the first level entirely in its constructor by calling the PlatformerLevelMaker helpers
 * in a fixed order: background visual and name, enemy armadas, ground and platform blocks,
 * diamonds, power-ups, safety nets, the end portal, then the background song. Nothing runs after
 * construction, so the whole layout lives in these calls and their argument values.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using BelvoMex;
using BelvoMex.Game2D;
using BelvoMex.Menu;
using DalneLor.Visualizations;

namespace DalneLor
{
    public class Level_1 : PlatformerLevelMaker
    {

        public Level_1(CalnoNorGame game, int gameSlotNum, LoadScreen loadScreen)
            : base(game, gameSlotNum, loadScreen)
        {

            permanentVis = new Vis_bak(calnoNor, 1);
            levelNameString = "LEVEL 1";
            // Definition of enemy ship appearance:
            enemyArmada.Add(new Armada_Patrollers(calnoNor, 0, 1, 0, cam, gridSize, shipGridSize, calnoNor.player[0].diff, calnoNor.rn, 1));
            // Like the add above, every armada gets the first player's difficulty and the shared
            // calnoNor.rn. The fourth argument rises 0, 15, 30, 40, 65, 90 in the order of adding,
            // and the last argument is a different value from 1 to 6 for each armada.
            enemyArmada.Add(new Armada_PatrollersZigzags(calnoNor, 0, 1, 15, cam, gridSize, shipGridSize, calnoNor.player[0].diff, calnoNor.rn, 2));
            enemyArmada.Add(new Armada_Patrollers(calnoNor, 0, 1, 30, cam, gridSize, shipGridSize, calnoNor.player[0].diff, calnoNor.rn, 3));
            enemyArmada.Add(new Armada_3Martinis(calnoNor, 0, 1, 40, cam, gridSize, shipGridSize, calnoNor.player[0].diff, calnoNor.rn, 4));
            enemyArmada.Add(new Armada_Patrollers(calnoNor, 0, 1, 65, cam, gridSize, shipGridSize, calnoNor.player[0].diff, calnoNor.rn, 5));
            enemyArmada.Add(new Armada_SquaresWithSwoopers(calnoNor, 0, 1, 90, cam, gridSize, shipGridSize, calnoNor.player[0].diff, calnoNor.rn, 6));



            // Definiton of starting land, x values are in tiles
            Obj("WorldElements\\ani_block_red10", 1, 20, 1, 2);
            // The Obj call above names the red10 block sprite for this run of PlatEl calls, and
            // each later run starts with its own Obj call. This array form, with no trailing
            // number, holds its values in pairs.
            PlatEl(new int[] { -5, 0, 5, 0, 15, 0, 25, 0, 0, 5, 20, 5 });
            // Defining floor y

            PlatEl(new int[] { 10, 10, 50, 0, 15, 0, 20, 15, 0 }, 0);

            PlatEl(new int[] {15, 30, 0}, 1);

            PlatEl(new int[] {0, 30, 75, 2, 25, 25, 0, 21, 25, 10, 35, 0}, 2);

            PlatEl(new int[] {10, 45, 80}, 3);

            PlatEl(new int[] {10, 70, 80, 0, 75, 60, 20, 75, 60}, 4);

            // The four-number form adds a single element; its numbers sit beside those of the
            // portal (3, 97, 5, 0).
            PlatEl(2, 95, 5, 0);
            

            //Definition of Platforms
            Obj("WorldElements\\ani_block_red4", 1, 20, 1, 2);

            PlatEl(new int[] { 13, 17, 75, 19, 21, 50, 25, 25, 25 }, 1);

            // Unlike the triples used elsewhere, this array holds four pairs, and the call passes
            // two trailing numbers, 2 and 0.
            PlatEl(new int[] { 1, 40, 9, 40, 17, 40, 25, 40 }, 2, 0);

            PlatEl(new int[]{13, 50, 60,  6, 55, 40, 20, 55, 40,  0, 60, 20, 26, 60, 20,  5, 65, 0, 21, 65, 0}, 3);
            PlatEl(new int[] {0, 80, 40, 26, 80, 40, 20, 85, 20, 14, 90, 0}, 4);

            // Definition of Diamonds
            DiamondString("dddd", 13, 5, 0, 50);
            // In each pattern string a d marks a diamond and a space leaves a gap, so this row
            // gives four diamonds split by twelve spaces.
            DiamondString("dd            dd", 7, 13, 0, 50);
            DiamondString("d                d", 6, 12, 0, 50);
            // These single diamonds step 6 in the first number and 4 in the second, while the last
            // number falls 75, 50, 25.
            Diamond(16, 18, 1, 75);
            Diamond(22, 22, 1, 50);
            Diamond(28, 26, 1, 25);


            DiamondString(" d d d d", 1, 33, 2, 75);
            // The shorter overload follows a full call and repeats only its trailing numbers,
            // continuing that pattern group.
            DiamondString("d d d d d", 2, 75);
            DiamondString("dd      dd      dd      dd", 2, 41, 2, 0);
            DiamondString("ddd", 6, 23, 2, 0);
            DiamondString("dddd", 2);


            DiamondString("dd              dd", 6, 52, 3, 40);
            DiamondString("              dd              ", 0, 62, 3, 20);
            DiamondString("dd           dddd           dd", 3, 20);
            DiamondString("             dddd             ", 3, 20);
            DiamondString("              dd              ", 3, 20);
            DiamondString("dd                dd", 5, 66, 3, 0);

            DiamondString("dd      dd", 10, 71, 4, 80);
            DiamondString("dd                          dd", 0, 81, 4, 40);
            DiamondString("dddd", 13, 79, 4, 40);
            DiamondString("dddd", 4, 40);
            DiamondString("dd", 22, 86, 4, 20);
            DiamondString("dddd     dd", 7, 91, 4, 10);
            DiamondString("dddd", 4, 10);

            DiamondString("dddd", 8, 97, 5, 0);
            DiamondString("dddd", 5, 0);

            // Definition of power-ups
            PlatPowerUp(PowerUp.Drone , 5, 3, 0, 99);
            PlatPowerUp(PowerUp.Drone , 27, 18, 0);

            PlatPowerUp(PowerUp.Laser, 26, 33, 1, 0);
            
            PlatPowerUp(PowerUp.Shield , 3, 28, 2, 25);

            PlatPowerUp(PowerUp.Multishot, 14, 57, 3, 40);
            // Shifts the power-up just added 16 to the right by indexing the last element. It must
            // directly follow its PlatPowerUp call, because any later addition changes what els -
            // 1 points at.
            el[els - 1].pos.X += 16;
            PlatPowerUp(PowerUp.Multishot, 14, 64, 3, 0);
            el[els - 1].pos.X += 16;
            
            PlatPowerUp(PowerUp.Shield, 2, 83, 4, 40);
            

            // Bottom of Fire safety nets
            PlatSafetyNet(15, false);
            PlatSafetyNet(30, true);
            PlatSafetyNet(40, false);
            PlatSafetyNet(55, true);
            PlatSafetyNet(65, false);
            PlatSafetyNet(80, false);

            // Portal for level end
            addPortal(3, 97, 5, 0);

            //SONG
            calnoNor.audioHandler.SetAndStartBackSong("anotheronesmeaning");
        }
    }
}
