/*
 * Sets up the boss stage as one tall platform level. The camera and player start far up, a single
 * boss armada is added, and rows of blocks, hazards and power-ups are placed down the stage. Four
 * particle emitters, a full-size one and three smaller ones built from it, become the destroy
 * effects of four block objects. The last two elements placed are hidden during setup.
 * UpdateEnemyArmada shows them, plays a sound and changes the background song once the boss armada
 * is both destroyed and hidden.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Media;
using BelvoMex;
using BelvoMex.Game2D;
using BelvoMex.Game2D.Platformer;
using BelvoMex.Game2D.Particles;

namespace DalneLor {
    public class Level_Boss : PlatformerLevelMaker {
        public Level_Boss(CalnoNorGame game, int gameSlotNum, LoadScreen loadScreen)
            : base(game, gameSlotNum, loadScreen) {
                cam.Y = -5000;
                player_el.pos.Y = -6240;
                permanentVis = new Visualizations.Vis_bak(calnoNor, 7);
                levelNameString = "BOSS LEVEL";
                bosslevel = true;
                // Only armada slot 0 is filled here, and UpdateEnemyArmada reads enemyArmada[0] as
                // the boss.
                enemyArmada.Add(new Armada_Boss(calnoNor, 0, 1, 190, cam, gridSize, shipGridSize, calnoNor.player[0].diff, calnoNor.rn, 0));

                // pe2 to pe4 are built from this emitter, so every shared setting must be made
                // here, before they are created.
                ParticleEmitter2D pe = new ParticleEmitter2D(game, "Particles\\spr_block", 10, 10, 10, calnoNor.rn);
                pe.setClusterSize(10, 10);
                pe.setEmitterSize(288, 1);
                pe.setSpeed(6, 12);
                pe.setFade(0.05f, 0.05f, 0.001f, 0.001f, true);
                pe.setLife(80, 80);
                pe.setGravity(40, 1);
                pe.setDirection(-120, 120);
                pe.Update(Vector2.Zero);

                // Each of pe2 to pe4 is built from pe and then given only a smaller particle
                // count, cluster size and emitter width: 128, 96 and 64 against pe's 288.
                ParticleEmitter2D pe2 = new ParticleEmitter2D(calnoNor, pe);
                pe2.setNumOfParticles(5, 5, 5);
                pe2.setClusterSize(5, 5);
                pe2.setEmitterSize(128, 1);

                ParticleEmitter2D pe3 = new ParticleEmitter2D(calnoNor, pe);
                pe3.setNumOfParticles(4, 4, 4);
                pe3.setClusterSize(4, 4);
                pe3.setEmitterSize(96, 1);

                ParticleEmitter2D pe4 = new ParticleEmitter2D(calnoNor, pe);
                pe4.setNumOfParticles(3, 3, 3);
                pe4.setClusterSize(3, 3);
                pe4.setEmitterSize(64, 1);



                // Blocks placed after this Obj call, up to the next one, get pe as their destroy
                // effect through this object.
                Obj("WorldElements\\ani_block_black10", 1, 20, 1, 1);
                obj[objs - 1].objOnDestroy = new GameObj2D(game, pe);
                // Each array holds x, y grid pairs. The trailing value falls as the row gets
                // higher up the stage, for example 90 for row 190 down to 15 for row 25, and every
                // element in a group shares it.
                PlatEl(new int[] { -5, 190, 5, 190, 15, 190, 25, 190 }, 0, 90);
                PlatEl(new int[] { -5, 175, 10, 175, 20, 175, 25, 175 }, 0, 85);
                PlatEl(new int[] { 10, 170, -5, 160, 5, 160, 15, 160, 25, 160 }, 0, 75);
                PlatEl(new int[] { -5, 145, 5, 145, 15, 145, 25, 145 }, 0, 70);
                PlatEl(new int[] { 0, 135, 20, 135, -5, 130, 5, 130, 15, 130, 25, 130 }, 0, 65);
                PlatEl(new int[] { 10, 125, -5, 115, 5, 115, 15, 115, 25, 115 }, 0, 60);
                PlatEl(new int[] { 10, 105, -5, 100, 5, 100, 15, 100, 25, 100 }, 0, 50);
                PlatEl(new int[] { -5, 85, 5, 85, 15, 85, 25, 85 }, 0, 45);
                PlatEl(new int[] { 10, 75, -5, 70, 5, 70, 15, 70, 25, 70 }, 0, 35);
                PlatEl(new int[] { 0, 65, 20, 65, -5, 50, 5, 50, 15, 50, 25, 50 }, 0, 30);
                PlatEl(new int[] { -5, 40, 5, 40, 15, 40, 25, 40 }, 0, 20);
                PlatEl(new int[] { -5, 25, 5, 25, 15, 25, 25, 25 }, 0, 15);
                // These vanishing platforms fill the gaps at x 0, 10 and 20 between the row-10
                // blocks at -5, 5, 15 and 25, and add three more on row 15.
                VanishingPlat(0, 15, 0, 0);
                VanishingPlat(10, 15, 0, 0);
                VanishingPlat(20, 15, 0, 0);
                VanishingPlat(0, 10, 0, 0);
                VanishingPlat(10, 10, 0, 0);
                VanishingPlat(20, 10, 0, 0);
                PlatEl(-5, 0, 5, 0, 15, 0, 25, 0);
                PlatEl(-5, 10, 5, 10, 15, 10, 25, 10);



                // The smaller block objects get the smaller emitters: pe2 here, then pe3 and pe4
                // below.
                Obj("WorldElements\\ani_block_black5", 1, 20, 1, 1);
                obj[objs - 1].objOnDestroy = new GameObj2D(game, pe2);
                PlatEl(new int[] { 0, 185, 22, 185 }, 0, 85);
                PlatEl(new int[] { 6, 150, 16, 150 }, 0, 70);
                PlatEl(new int[] { 4, 110, 18, 110 }, 0, 50);



                Obj("WorldElements\\ani_block_black4", 1, 20, 1, 1);
                obj[objs - 1].objOnDestroy = new GameObj2D(game, pe3);
                PlatEl(new int[] { 6, 180, 17, 180 }, 0, 85);
                PlatEl(new int[] { 0, 165, 23, 165 }, 0, 75);
                PlatEl(new int[] { 3, 95, 10, 95, 16, 95, 23, 95, 5, 90, 18, 90 }, 0, 45);



                Obj("WorldElements\\ani_block_black3", 1, 20, 1, 1);
                obj[objs - 1].objOnDestroy = new GameObj2D(game, pe4);
                PlatEl(new int[] { 5, 185, 27, 185 }, 0, 85);
                PlatEl(new int[] { 10, 180, 21, 180 }, 0, 85);
                PlatEl(new int[] { 4, 165, 27, 165 }, 0, 75);
                VanishingPlat(12, 155, 0, 70);
                VanishingPlat(15, 155, 0, 70);
                PlatEl(new int[] { 11, 150, 21, 150 }, 0, 70);
                PlatEl(new int[] { 9, 110, 23, 110 }, 0, 50);
                PlatEl(new int[] { 9, 90, 22, 90 }, 0, 45);
                PlatEl(new int[] { 7, 50, 10, 50, 17, 50, 20, 50, 12, 45, 15, 45 }, 0, 20);




                // This is a second object from the same sprite, and it gets no objOnDestroy.
                Obj("WorldElements\\ani_block_black3", 1, 20, 1, 1);
                // Each plain blower is paired with an emitter version three columns further in. On
                // row 155, 5 pairs with 8 and 25 with 22; lower down, 23 pairs with 20 and 17 with
                // 14.
                BlowerPlatR(5, 155, 0, 70);
                BlowerPlatRWithEmitter(8, 155, 6, 0, 70);
                BlowerPlatL(25, 155, 0, 70);
                BlowerPlatLWithEmitter(22, 155, 6, 0, 70);
                BlowerPlatL(23, 35, 0, 15);
                BlowerPlatLWithEmitter(20, 35, 6, 0, 15);
                BlowerPlatL(17, 30, 0, 15);
                BlowerPlatLWithEmitter(14, 30, 6, 0, 15);

                // The spike strips leave gaps. Row 150 leaves columns 14 and 15 free. Row 85
                // leaves 5 to 11 and 18 to 24 free. Row 25 leaves 3 to 5, 16 to 18 and 24 to 26
                // free.
                PlatSpikes(8, 150, 0, 70);
                PlatSpikes(9, 150, 0, 70);
                PlatSpikes(10, 150, 0, 70);
                PlatSpikes(11, 150, 0, 70);
                PlatSpikes(12, 150, 0, 70);
                PlatSpikes(13, 150, 0, 70);
                PlatSpikes(16, 150, 0, 70);
                PlatSpikes(17, 150, 0, 70);
                PlatSpikes(18, 150, 0, 70);
                PlatSpikes(19, 150, 0, 70);
                PlatSpikes(20, 150, 0, 70);
                PlatSpikes(21, 150, 0, 70);
                PlatSpikes(12, 145, 0, 70);
                PlatSpikes(13, 145, 0, 70);
                PlatSpikes(14, 145, 0, 70);
                PlatSpikes(15, 145, 0, 70);
                PlatSpikes(16, 145, 0, 70);
                PlatSpikes(17, 145, 0, 70);
                PlatSpikes(0, 85, 0, 45);
                PlatSpikes(1, 85, 0, 45);
                PlatSpikes(2, 85, 0, 45);
                PlatSpikes(3, 85, 0, 45);
                PlatSpikes(4, 85, 0, 45);
                PlatSpikes(12, 85, 0, 45);
                PlatSpikes(13, 85, 0, 45);
                PlatSpikes(14, 85, 0, 45);
                PlatSpikes(15, 85, 0, 45);
                PlatSpikes(16, 85, 0, 45);
                PlatSpikes(17, 85, 0, 45);
                PlatSpikes(25, 85, 0, 45);
                PlatSpikes(26, 85, 0, 45);
                PlatSpikes(27, 85, 0, 45);
                PlatSpikes(28, 85, 0, 45);
                PlatSpikes(29, 85, 0, 45);
                PlatSpikes(0, 25, 0, 15);
                PlatSpikes(1, 25, 0, 15);
                PlatSpikes(2, 25, 0, 15);
                PlatSpikes(6, 25, 0, 15);
                PlatSpikes(7, 25, 0, 15);
                PlatSpikes(8, 25, 0, 15);
                PlatSpikes(9, 25, 0, 15);
                PlatSpikes(10, 25, 0, 15);
                PlatSpikes(11, 25, 0, 15);
                PlatSpikes(12, 25, 0, 15);
                PlatSpikes(13, 25, 0, 15);
                PlatSpikes(14, 25, 0, 15);
                PlatSpikes(15, 25, 0, 15);
                PlatSpikes(19, 25, 0, 15);
                PlatSpikes(20, 25, 0, 15);
                PlatSpikes(21, 25, 0, 15);
                PlatSpikes(22, 25, 0, 15);
                PlatSpikes(23, 25, 0, 15);
                PlatSpikes(27, 25, 0, 15);
                PlatSpikes(28, 25, 0, 15);
                PlatSpikes(29, 25, 0, 15);

                // Shooters come in right and left pairs on the same row, at 177 and at 117.
                FireballShooterR(177, 0, 85);
                FireballShooterL(177, 0, 85);
                FireballShooterR(117, 0, 60);
                FireballShooterL(117, 0, 60);

                PlatParalyzer(6, 181, 5, 0, 85);
                PlatParalyzer(17, 181, 5, 0, 85);
                PlatParalyzer(10, 116, 8, 0, 60);
                VPlatParalyzer(6, 91, 2, 0, 45);
                VPlatParalyzer(10, 91, 2, 0, 45);
                VPlatParalyzer(19, 91, 2, 0, 45);
                VPlatParalyzer(23, 91, 2, 0, 45);
                PlatParalyzer(0, 56, 28, 0, 30);
                PlatPowerUp(PowerUp.Drone, 27, 192, 0, 90);
                PlatPowerUp(PowerUp.Drone, 3, 192, 0, 90);
                PlatPowerUp(PowerUp.Shield, 6, 192, 0, 90);
                PlatPowerUp(PowerUp.Multishot, 24, 192, 0, 90);
                PlatPowerUp(PowerUp.Multishot, 0, 169, 0, 75);
                PlatPowerUp(PowerUp.Multishot, 29, 169, 0, 75);
                PlatPowerUp(PowerUp.Drone, 14, 149, 0, 70);
                // This moves the power-up just placed 16 units right of its grid position. All
                // three column-14 power-ups get the same shift.
                el[els - 1].pos.X += 16;
                PlatPowerUp(PowerUp.Shield, 14, 119, 0, 60);
                el[els - 1].pos.X += 16;
                PlatPowerUp(PowerUp.Multishot, 8, 92, 0, 45);
                PlatPowerUp(PowerUp.Laser, 21, 92, 0, 45);
                PlatPowerUp(PowerUp.Shield, 14, 59, 0, 30);
                el[els - 1].pos.X += 16;
                PlatPowerUp(PowerUp.Drone, 27, 38, 0, 15);


                addPortal(2, 7, 0, 0);
                PlatEl(obj[0], 0, 5); //Start Plat

                // These stay hidden until the boss falls. They must remain the last two elements,
                // because UpdateEnemyArmada shows el[els - 1] and el[els - 2].
                el[els - 1].Hide(); //DestinationPlat
                el[els - 2].Hide(); //DestinationPlat BG
                calnoNor.audioHandler.SetAndStartBackSong("byron");
        }

        public override void UpdateEnemyArmada(GameTime gameTime, GpadState gps) {
            if (!enemyArmada[0].Visible && enemyArmada[0].destroyed) {
                // The visibility check makes the show, sound and song change run only once. After
                // Show, the last element is visible, so this branch is skipped from then on.
                if (!el[els - 1].Visible) {
                    el[els - 1].Show();
                    el[els - 2].Show();
                    calnoNor.audioHandler.PlayGameSound(snd_new_platform);
                    calnoNor.audioHandler.SetAndStartBackSong("latesong");
                }
            }
            // The base update runs on every frame, after any reveal.
            base.UpdateEnemyArmada(gameTime, gps);
        }
    }
}
