/*
 * Builds level 6 inside the constructor of a PlatformerLevelMaker subclass. It sets the background
 * visualisation and the level name, then registers seven enemy waves. Next it makes one long
 * series of calls to inherited placement helpers for bricks, blowers, diamonds, spikes, fireball
 * shooters, enemies, power-ups, safety nets and the portal, and finally starts the background
 * song. The order of these calls matters: the Obj calls pick the block sprite that later platform
 * calls use, DiamondString calls without a position continue the pattern above them, and two lines
 * adjust whichever element was added last. ParalyzerGlow is a separate world element that ramps
 * its alpha and flips its visibility after a fixed number of updates.
 */
using BelvoMex;
using BelvoMex.Game2D;
using BelvoMex.Game2D.Platformer;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using DalneLor.Visualizations;

namespace DalneLor
{
    /// <summary>
    /// Layout for level 6. Platform rows are grid rows counted up the level, and the trailing small
    /// numbers appear to group elements with the armada waves added above.
    /// </summary>
    public class Level_6 : PlatformerLevelMaker
    {

        /// <summary>
        /// Every call below works on state inherited from PlatformerLevelMaker, such as cam,
        /// gridSize, shipGridSize, el, els and the enemyArmada list. The base constructor runs
        /// before this body, so whatever it sets up is ready here.
        /// </summary>
        public Level_6(CalnoNorGame game, int gameSlotNum, LoadScreen loadScreen) : base(game, gameSlotNum, loadScreen)
        {
            // Declare init components.
            permanentVis = new Vis_bak(calnoNor, 6);

            levelNameString = "LEVEL 6";

            // Wave start rows rise in order (0, 33, 57 ... 162); the last argument is a distinct
            // id for each wave.
            enemyArmada.Add(new Armada_ZigZagsDroppers(calnoNor, 0, 1, 0, cam, gridSize, shipGridSize, calnoNor.player[0].diff, calnoNor.rn, 27));
            // Every wave gets the first player's difficulty, calnoNor.player[0].diff, and the
            // shared calnoNor.rn random source.
            enemyArmada.Add(new Armada_PatrollersDroppers(calnoNor, 0, 1, 33, cam, gridSize, shipGridSize, calnoNor.player[0].diff, calnoNor.rn, 28));
            enemyArmada.Add(new Armada_EverythingCluster(calnoNor, 0, 1, 57, cam, gridSize, shipGridSize, calnoNor.player[0].diff, calnoNor.rn, 29));
            enemyArmada.Add(new Armada_PatrollerDropperCluster3(calnoNor, 0, 1, 87, cam, gridSize, shipGridSize, calnoNor.player[0].diff, calnoNor.rn, 30));
            enemyArmada.Add(new Armada_SpaceInvader(calnoNor, 0, 1, 119, cam, gridSize, shipGridSize, calnoNor.player[0].diff, calnoNor.rn, 31));
            enemyArmada.Add(new Armada_SpaceInvader2(calnoNor, 0, 1, 142, cam, gridSize, shipGridSize, calnoNor.player[0].diff, calnoNor.rn, 32));
            enemyArmada.Add(new Armada_PatrollerHomerX(calnoNor, 0, 1, 162, cam, gridSize, shipGridSize, calnoNor.player[0].diff, calnoNor.rn, 33));

            // BRICKS
            Obj("WorldElements\\ani_block_purple10", 1, 20, 1, 2);
            // The coordinate arrays are read as pairs, or triples whose third value is the extra
            // value; the form differs from call to call, so read each array together with the
            // overload it is passed to.
            PlatEl(new int[] { -5, 0, 5, 0, 15, 0, 25, 0, 10, 5 });
            PlatEl(new int[] { 8, 10, 75, 10, 15, 50 }, 0);
            VanishingPlat(0, 43, 1, 25);
            PlatEl(10, 56, 1);
            PlatEl(10, 75, 2);
            // Platforms, spikes and diamonds on the same row pass the same trailing values. For
            // example, this row-92 platform and the four spikes at columns 13 to 16 all pass 3,
            // 75. On row 97 the platforms and spikes all pass 3, 50, so when editing, keep
            // matching rows in step.
            PlatEl(8, 92, 3, 75);
            VanishingPlat(10, 107, 3);
            VanishingPlat(10, 187, 6);

            // Switches the current block sprite to the width-5 one. Every platform call up to the
            // next Obj call uses it, so moving a call across an Obj line changes its sprite.
            Obj("WorldElements\\ani_block_purple5", 1, 20, 1, 2);
            PlatEl(new int[] { 5, 5, 20, 5 });
            PlatEl(new int[] { 0, 20, 25, 20 }, 0, 0);
            VanishingPlat(5, 25);
            VanishingPlat(20, 25);
            PlatEl(25, 38, 1, 50);
            PlatEl(new int[] { 9, 48, 25, 52 }, 1, 0);
            PlatEl(20, 71, 2, 25);
            VanishingPlat(5, 71, 2, 25);
            PlatEl(new int[] { 7, 158, 18, 158 }, 5, 0);
            VanishingPlat(20, 167, 6, 80);
            PlatEl(new int[] { 6, 191, 0, 195 }, 6, 0);

            // Same switch, this time to the width-4 sprite for the calls that follow.
            Obj("WorldElements\\ani_block_purple4", 1, 20, 1, 2);
            PlatEl(18, 10, 0, 75);
            VanishingPlat(10, 25);
            VanishingPlat(16, 25);
            PlatEl(new int[] { 0, 29, 23, 29 }, 0, 0);
            // Read as triples, (10, 38, 75) and (21, 38, 50). Each platform carries its own extra
            // value, and the group 1 is passed once for both.
            PlatEl(new int[] { 10, 38, 75, 21, 38, 50 }, 1);
            PlatEl(new int[] { 0, 48, 4, 52 }, 1, 0);
            PlatEl(18, 61, 2, 75);
            VanishingPlat(5, 61, 2, 50);
            // Six pairs make three rows, 79, 83 and 87. Their x values widen by two on each side
            // per row: 8 and 18, then 6 and 20, then 4 and 22.
            PlatEl(new int[] { 8, 79, 18, 79, 6, 83, 20, 83, 4, 87, 22, 87 }, 2, 0);
            PlatEl(18, 92, 3, 75);
            PlatEl(new int[] { 4, 97, 19, 97 }, 3, 50);
            PlatEl(new int[] { 0, 102, 23, 102 }, 3, 25);
            VanishingPlat(6, 107, 3);
            VanishingPlat(20, 107, 3);
            PlatEl(0, 111, 3);
            VanishingPlat(0, 124, 4, 75);
            VanishingPlat(23, 124, 4, 75);
            PlatEl(new int[] { 5, 130, 18, 130 }, 4, 25);
            PlatEl(new int[] { 2, 134, 24, 134, 0, 138, 26, 138 }, 4, 0);
            PlatEl(new int[] { 11, 154, 15, 154, 2, 162, 21, 162 }, 5, 0);
            VanishingPlat(6, 167, 6, 80);
            // Triples again, (0, 172, 60) and (0, 182, 20). These are the same extra values that
            // the width-3 platforms on rows 172 and 182 pass as a shared argument.
            PlatEl(new int[] { 0, 172, 60, 0, 182, 20 }, 6);
            VanishingPlat(6, 177, 6, 40);
            VanishingPlat(20, 187, 6);
            PlatEl(new int[] { 22, 192, 26, 192, 6, 191 }, 6, 0);

            // Switches to the width-3 sprite for the platform calls below.
            Obj("WorldElements\\ani_block_purple3", 1, 20, 1, 2);
            PlatEl(new int[] { 12, 20, 15, 20 }, 0, 20);
            PlatEl(new int[] { 4, 29, 12, 29, 15, 29, 27, 29, 14, 33, 17, 33 }, 0, 0);
            PlatEl(14, 38, 1, 75);
            PlatEl(new int[] { 4, 48, 16, 48, 19, 48, 24, 48, 27, 48, 8, 52 }, 1, 0);
            PlatEl(22, 61, 2, 75);
            VanishingPlat(22, 66, 2, 75);
            VanishingPlat(25, 66, 2, 75);
            VanishingPlat(9, 61, 2, 50);
            PlatEl(new int[] { 2, 66, 5, 66 }, 2, 50);
            PlatEl(new int[] { 8, 97, 23, 97 }, 3, 50);
            PlatEl(new int[] { 4, 102, 27, 102 }, 3, 25);
            PlatEl(new int[] { 4, 111, 12, 111, 15, 111, 27, 111 }, 3, 0);
            VanishingPlat(4, 124, 4, 75);
            VanishingPlat(27, 124, 4, 75);
            PlatEl(new int[] { 12, 125, 15, 125 }, 4, 50);
            PlatEl(new int[] { 9, 130, 22, 130 }, 4, 25);
            PlatEl(new int[] { 4, 142, 7, 142, 20, 142, 23, 142 }, 4, 0);
            VanishingPlat(12, 142, 4);
            VanishingPlat(15, 142, 4);
            PlatEl(new int[] { 6, 162, 25, 162 }, 5, 0);
            VanishingPlat(10, 167, 6, 80);
            PlatEl(new int[] { 4, 172, 24, 172, 27, 172 }, 6, 60);
            VanishingPlat(10, 177, 6, 40);
            VanishingPlat(19, 177, 6, 40);
            VanishingPlat(22, 177, 6, 40);
            PlatEl(new int[] { 4, 182, 24, 182, 27, 182 }, 6, 20);
            VanishingPlat(7, 187, 6);

            // The blower platforms use the width-5 block sprite; the sprite is picked again here
            // because the list above ended on the width-3 sprite.
            Obj("WorldElements\\ani_block_purple5", 1, 20, 1, 2);
            // In every R/L blower pair the two x values add up to 25 (2 and 23, 8 and 17, 6 and
            // 19, 5 and 20), so the pairs mirror each other. Moving one side means moving its
            // partner too.
            BlowerPlatRWithEmitter(2, 15, 5, 0, 25);
            BlowerPlatLWithEmitter(23, 15, 5, 0, 25);
            BlowerPlatRWithEmitter(8, 115, 5, 3);
            BlowerPlatLWithEmitter(17, 115, 5, 3);
            BlowerPlatRWithEmitter(6, 119, 5, 3);
            BlowerPlatLWithEmitter(19, 119, 5, 3);
            // Along rows 146, 150 and 154 the fifth value falls 80, 60, 60, 40, 20, 20. The pairs
            // on rows 115 and 119 above leave it out.
            BlowerPlatRWithEmitter(8, 146, 5, 5, 80);
            BlowerPlatLWithEmitter(17, 146, 5, 5, 60);
            BlowerPlatRWithEmitter(5, 150, 5, 5, 60);
            BlowerPlatLWithEmitter(20, 150, 5, 5, 40);
            BlowerPlatRWithEmitter(2, 154, 5, 5, 20);
            BlowerPlatLWithEmitter(23, 154, 5, 5, 20);

            // The width-3 sprite is picked again for the single blower pair at row 52.
            Obj("WorldElements\\ani_block_purple3", 1, 20, 1, 2);
            BlowerPlatL(18, 52, 1);
            BlowerPlatLWithEmitter(15, 52, 6, 1);

            // DIAMONDS
            DiamondString(" d                        d ", 1, 6, 0, 99);
            // Passing only the group and extra value puts this row under the string above it.
            // Together the two rows form one small shape at each side of the level.
            DiamondString("d d                      d d", 0, 99);

            // Each pair of rows is centred on the same spot if each character takes one column.
            // The string from column 8 is 14 wide and spans 8 to 21, the one from 10 spans 10 to
            // 19, and the one from 13 spans 13 to 16.
            DiamondString("d            d", 8, 12, 0, 75);
            DiamondString("d            d", 8, 14, 0, 75);
            DiamondString("d        d", 10, 17, 0, 50);
            DiamondString("d        d", 10, 19, 0, 50);
            DiamondString("d  d", 13, 23, 0, 25);
            DiamondString("d  d", 0, 25);

            // The short strings build small patterns such as plus signs and triangles row by row,
            // so the order of these calls sets the shape.
            DiamondString(" d ", 2, 33, 0);
            DiamondString("ddd");
            DiamondString(" d ");
            DiamondString("d", 3, 36, 0, 0);
            DiamondString("d");
            DiamondString(" d ", 2, 40, 0, 0);
            DiamondString("ddd");
            DiamondString(" d ");
            // Six rows start at column 11 and row 44. Every row is five characters wide, so the
            // spaces keep the diamonds aligned to that column.
            DiamondString("  d  ", 11, 44, 1, 75);
            DiamondString(" d d ", 1, 75);
            DiamondString("d d d", 1, 75);
            DiamondString("d d d", 1, 75);
            DiamondString(" d d ", 1, 75);
            DiamondString("  d  ", 1, 75);
            DiamondString(" d   d ", 22, 43, 1, 50);
            DiamondString(" d   d ", 1, 50);
            DiamondString("d d d d", 1, 50);
            DiamondString("  d  ", 0, 47, 1, 25);
            DiamondString(" ddd ", 1, 25);
            DiamondString("ddddd", 1, 25);
            DiamondString(" d ", 24, 51, 1);
            DiamondString("d d", 1);
            DiamondString(" d ", 0, 57, 1);
            DiamondString("ddd", 1);
            DiamondString(" d ", 1);

            // The nine identical two-wide rows after the row of ten build a column. The number of
            // these calls sets its length.
            DiamondString("         d", 10, 72, 2, 25);
            DiamondString("        d ", 2, 25);
            DiamondString("       d  ", 2, 25);
            DiamondString("dddddddddd", 2, 25);
            DiamondString(" d      d ", 2, 25);
            DiamondString("  d    d  ", 2, 25);
            DiamondString("   d  d   ", 2, 25);
            DiamondString("    dd    ", 2, 25);
            DiamondString("    dd    ", 2, 25);
            DiamondString("    dd    ", 2, 25);
            DiamondString("    dd    ", 2, 25);
            DiamondString("    dd    ", 2, 25);
            DiamondString("    dd    ", 2, 25);
            DiamondString("    dd    ", 2, 25);
            DiamondString("    dd    ", 2, 25);
            DiamondString("    dd    ", 2, 25);
            // Five 31-character rows from column 0 put one small shape at each side edge and leave
            // the middle empty.
            DiamondString("  d                        d  ", 0, 81, 2, 0);
            DiamondString(" ddd                      ddd ", 2);
            DiamondString("ddddd                    ddddd", 2);
            DiamondString(" ddd                      ddd ", 2);
            DiamondString("  d                        d  ", 2);

            // All six rows are 14 characters wide. Editing one row's spaces shifts only that row,
            // so keep every row the same width.
            DiamondString("dddd d  d dd  ", 8, 105, 3, 50);
            DiamondString("d    dd d d d ", 3, 50);
            DiamondString("ddd  d  d d  d", 3, 50);
            DiamondString("ddd  d dd d  d", 3, 50);
            DiamondString("d    d dd d d ", 3, 50);
            DiamondString("dddd d  d dd  ", 3, 50);
            DiamondString("  d   d  d   d  ", 7, 110, 3, 0);
            DiamondString("d   d  dd  d   d", 3);
            DiamondString("              dd              ", 0, 120, 3, 0);
            DiamondString(" d           dddd           d ", 3);
            DiamondString("ddd          dddd          ddd", 3);
            DiamondString(" d            dd            d ", 3);
            DiamondString(" d     dd     d ", 7, 134, 4, 25);
            DiamondString("d d   d  d   d d", 4, 25);
            DiamondString("     d    d     ", 4, 25);
            DiamondString("    d      d    ", 4, 25);
            // Two rows of "dd" make a 2 by 2 block at column 14, row 159.
            DiamondString("dd", 14, 159, 6, 60);
            DiamondString("dd", 6, 60);
            // Fifteen 8-character rows start at column 13 and row 177. The spaces inside each
            // string fix where that row's diamonds fall.
            DiamondString(" ddddd  ", 13, 177, 6, 60);
            DiamondString("ddddddd ", 6, 60);
            DiamondString("dd   ddd", 6, 60);
            DiamondString("dd    dd", 6, 60);
            DiamondString("      dd", 6, 60);
            DiamondString("      dd", 6, 60);
            DiamondString("      dd", 6, 60);
            DiamondString("     ddd", 6, 60);
            DiamondString("  ddddd ", 6, 60);
            DiamondString(" ddddd  ", 6, 60);
            DiamondString(" dd     ", 6, 60);
            DiamondString(" dd     ", 6, 60);
            DiamondString(" dd     ", 6, 60);
            DiamondString(" dd     ", 6, 60);
            DiamondString(" dd     ", 6, 60);
            DiamondString(" d d d ", 22, 196, 6, 0);
            DiamondString("d d d d", 6);
            DiamondString(" d ", 6, 199, 6, 0);
            DiamondString("ddd", 6);
            DiamondString(" d ", 6);

            // SPIKES
            PlatSpikes(0, 48, 1);
            PlatSpikes(3, 48, 1);
            PlatSpikes(4, 52, 1);
            PlatSpikes(5, 52, 1);
            PlatSpikes(8, 52, 1);
            PlatSpikes(9, 52, 1);
            PlatSpikes(13, 92, 3, 75);
            PlatSpikes(14, 92, 3, 75);
            PlatSpikes(15, 92, 3, 75);
            PlatSpikes(16, 92, 3, 75);
            PlatSpikes(9, 97, 3, 50);
            PlatSpikes(10, 97, 3, 50);
            PlatSpikes(19, 97, 3, 50);
            PlatSpikes(20, 97, 3, 50);
            PlatSpikes(14, 111, 3);
            PlatSpikes(15, 111, 3);
            PlatSpikes(14, 125, 4, 50);
            PlatSpikes(15, 125, 4, 50);
            PlatSpikes(7, 130, 4, 25);
            PlatSpikes(8, 130, 4, 25);
            PlatSpikes(9, 130, 4, 25);
            PlatSpikes(20, 130, 4, 25);
            PlatSpikes(21, 130, 4, 25);
            PlatSpikes(22, 130, 4, 25);
            PlatSpikes(14, 154, 5);
            PlatSpikes(15, 154, 5);
            PlatSpikes(11, 158, 5);
            PlatSpikes(18, 158, 5);

            // FIREBALLS
            FireballShooterR(31, 0);
            FireballShooterL(31, 0);

            FireballShooterL(50, 1);

            // These two shooters are the only ones given an extra value, 75 and 25.
            FireballShooterL(63, 2, 75);
            FireballShooterR(73, 2, 25);

            FireballShooterR(109, 3);
            FireballShooterL(109, 3);

            FireballShooterR(164, 5);
            FireballShooterL(164, 5);

            // ENEMIES
            PlatParalyzer(12, 30, 4);
            VPlatParalyzer(5, 49, 1, 1);
            VPlatParalyzer(10, 53, 1, 1);
            VPlatParalyzer(15, 53, 1, 1);
            PlatParalyzer(11, 76, 6, 2);
            PlatParalyzer(0, 173, 5, 6, 60);
            PlatParalyzer(24, 173, 4, 6, 60);
            PlatParalyzer(22, 193, 4, 6);

            // FallBalls come as R/L pairs on rows 24, 92, 143 and 159. One lone left-facing ball
            // sits on row 197, the portal's row.
            FallBallL(13, 24, 0, 25);
            FallBallR(15, 24, 0, 25);
            FallBallR(4, 92, 2);
            FallBallL(25, 92, 2);
            FallBallR(0, 143, 4);
            FallBallL(28, 143, 4);
            FallBallR(1, 159, 5, 20);
            FallBallL(27, 159, 5, 20);
            FallBallL(28, 197, 6);

            //Power Up
            PlatPowerUp(PowerUp.Multishot, 1, 18, 0, 25);
            PlatPowerUp(PowerUp.Multishot, 28, 18, 0, 25);
            PlatPowerUp(PowerUp.Shield, 3, 41);
            PlatPowerUp(PowerUp.Drone, 1, 51, 1);
            // This shifts the power-up just added by 16 pixels to centre it; it depends on
            // PlatPowerUp appending exactly one element.
            el[els - 1].pos.X += 16;
            PlatPowerUp(PowerUp.Laser, 15, 68, 2, 25);
            PlatPowerUp(PowerUp.Drone, 14, 103, 3, 50);
            PlatPowerUp(PowerUp.Multishot, 0, 127, 4, 75);
            PlatPowerUp(PowerUp.Multishot, 29, 127, 4, 75);
            PlatPowerUp(PowerUp.BigBoomer, 14, 141, 4);
            // This is the same 16-pixel centring, here for the BigBoomer at column 14. It must
            // stay directly after its PlatPowerUp call, because el[els - 1] is whichever element
            // was added last.
            el[els - 1].pos.X += 16;
            PlatPowerUp(PowerUp.Shield, 3, 175, 6, 60);
            PlatPowerUp(PowerUp.Drone, 27, 175, 6, 60);

            // SAFETY NETS
            PlatSafetyNet(15, true);
            PlatSafetyNet(29);
            PlatSafetyNet(56, true);
            PlatSafetyNet(75);
            PlatSafetyNet(97, true);
            PlatSafetyNet(115);
            PlatSafetyNet(138, true);
            PlatSafetyNet(154);
            PlatSafetyNet(182);

            //The Mother of all
            addPortal(1, 197, 6);

            // This runs inside the constructor, so the song starts as soon as the level object is
            // built, after all placement calls.
            calnoNor.audioHandler.SetAndStartBackSong("byron");
        }
    }

    /// <summary>
    /// Glow that blinks on and off. The alpha ramps up over 150 updates, then visibility flips and
    /// the count restarts.
    /// </summary>
    class ParalyzerGlow : PlatformerWorldElement
    {
        /// <summary>
        /// Number of updates per phase before visibility flips. Changing it changes both the blink
        /// period and the speed of the alpha ramp.
        /// </summary>
        private int delay;
        /// <summary>
        /// Kept as a float so that delaycount / delay below divides in floating point. With an int
        /// both operands would be integers, and alpha would stay 0 until the count reached delay.
        /// </summary>
        private float delaycount;
        private float alpha;

        /// <summary>
        /// Placed at Vector2.Zero and started hidden, so 151 updates pass before the glow first
        /// appears.
        /// </summary>
        public ParalyzerGlow(CalnoNorGame game, GameObj2D gameObj) : base(game, gameObj, Vector2.Zero)
        {
            delay = 150;
            delaycount = 0;
            Visible = false;
        }

        public override sealed void Update()
        {
            // While disabled, the count and alpha are frozen, but base.Update below still runs.
            if (Enabled)
            {
                delaycount ++;
                // Alpha rises from 0 to about 1 over the delay; at 151 updates it passes 1 just
                // before the reset.
                alpha = delaycount / delay;
                // The colour is also updated while Visible is false, so the ramp keeps time
                // through hidden phases too.
                color = new Color(1, 1, 1, alpha);
                // The flip happens once the count passes delay, on the 151st update after each
                // reset. Each visible and each hidden phase therefore lasts 151 updates, and alpha
                // restarts from 1/150 in both.
                if (delaycount > delay)
                {
                    Visible = !Visible;
                    delaycount = 0;
                }
            }

            base.Update();
        }
    }
}
