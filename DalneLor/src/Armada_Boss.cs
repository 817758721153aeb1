/*
 * Builds the boss encounter as an enemy armada laid out from text rows around a large Ship_Boss
 * mesh, and adds a sideways slam attack. The constructor sets up four explosion emitters, hands
 * them to the mesh's objOnDestroy object, then lays out two passes of 38-character rows with
 * processArmadaString. slamSide starts a slam and swaps five ships for other types. Update then
 * moves the armada out and back over later frames, skipping normal updates while it does. Once no
 * ships remain, Update destroys the mesh, and it marks the armada destroyed and hidden only after
 * the mesh reports destroyed.
 */
using System;
using BelvoMex;
using BelvoMex.Game2D;
using BelvoMex.Game2D.Particles;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace DalneLor
{
    public class Armada_Boss : EnemyArmada
    {
        /// <summary>
        /// Pixels the armada has moved sideways in the current slam; grows by slamspeed while
        /// slamming and shrinks by returnspeed while returning.
        /// </summary>
        int slamOffset;
        int slamspeed;
        int returnspeed;
        int slammax;

        /// <summary>
        /// Large ship drawn at the armada's position; its destruction ends the fight, as handled in
        /// Update.
        /// </summary>
        Ship_Boss bossmesh;
        public Armada_Boss(CalnoNorGame game, int x, int y, int spawnHeight, Vector2 cam, Vector2 gridSize, Vector2 shipGridSize, int diff, System.Random rn, int tipNum)
            :base(game,x,y,spawnHeight,cam,gridSize,shipGridSize,diff,rn,tipNum)
        {
            // Emitters one, three and five cover an area 37 by 8 grid cells wide; the fourth
            // instead uses an offset of 18 by 4 cells, about half of that area.
            ParticleEmitter2D il_boss_explodeEm = new ParticleEmitter2D(calnoNor, "Particles\\spr_explosion_boss", 50, 50, 50, calnoNor.rn);
            il_boss_explodeEm.additive = true;

            il_boss_explodeEm.setScale(1f, 3f);
            il_boss_explodeEm.setClusterSize(25, 25);
            il_boss_explodeEm.setDelay(75, 75);
            il_boss_explodeEm.SetRotation(-90f, 90f);
            il_boss_explodeEm.setSpeed(10f, 20f);
            il_boss_explodeEm.setFade(1f, 1f, 0.001f, 0.001f, true);
            il_boss_explodeEm.setLife(800, 800);
            il_boss_explodeEm.setEmitterSize((int)(gridSize.X * 37), (int)(gridSize.Y * 8));
            il_boss_explodeEm.Update(Vector2.Zero);


            ParticleEmitter2D il_boss_explodeEm3 = new ParticleEmitter2D(calnoNor, "Particles\\spr_fireballParticle", 40, 40, 40, rn);
            il_boss_explodeEm3.setScale(30f, 50f);
            il_boss_explodeEm3.setClusterSize(40, 40);
            il_boss_explodeEm3.setSpeed(0.01f, 0.05f);
            il_boss_explodeEm3.setFade(0.03f, 0.03f, 0.002f, 0.002f, true);
            il_boss_explodeEm3.setEmitterSize((int)(gridSize.X * 37), (int)(gridSize.Y * 8));
            il_boss_explodeEm3.setEmitterOffset(16, 16);
            il_boss_explodeEm3.additive = true;
            il_boss_explodeEm3.Update(Vector2.Zero);

            ParticleEmitter2D il_boss_explodeEm4 = new ParticleEmitter2D(calnoNor, "Particles\\spr_explosion_orange", 200, 200, 200, rn);
            il_boss_explodeEm4.setScale(0.5f, 1.5f);
            il_boss_explodeEm4.setClusterSize(25, 25);
            il_boss_explodeEm4.setDelay(30, 30);
            il_boss_explodeEm4.setSpeed(8f, 12f);
            il_boss_explodeEm4.setFade(0.05f, 0.05f, 0.001f, 0.001f, true);
            il_boss_explodeEm4.setEmitterOffset((int)(gridSize.X * 18), (int)(gridSize.Y * 4));
            il_boss_explodeEm4.setLife(320, 320);
            il_boss_explodeEm4.additive = true;
            il_boss_explodeEm4.setTrails(0.5f, 0.03f, 10, 0);
            il_boss_explodeEm4.Update(Vector2.Zero);

            ParticleEmitter2D il_boss_explodeEm5 = new ParticleEmitter2D(calnoNor, "Particles\\spr_smokeParticle", 0, 40, 40, rn);
            il_boss_explodeEm5.setScale(30f, 50f);
            il_boss_explodeEm5.setEmitterSize((int)(gridSize.X * 37), (int)(gridSize.Y * 8));
            il_boss_explodeEm5.setSpeed(0.025f, 0.15f);
            il_boss_explodeEm5.setFade(0.5f, 0.5f, 0.0005f, 0.01f, true);
            il_boss_explodeEm5.setEmitterOffset(16, 16);
            il_boss_explodeEm5.setDirection(-100f, 100f);
            il_boss_explodeEm5.Update(Vector2.Zero);

            

            GameObj2D meshGameObj = new GameObj2D(game, "Ships\\spr_bossmesh");
            // The first emitter builds the objOnDestroy object and the other three are added to
            // it, so one object carries the whole explosion set for the mesh.
            meshGameObj.objOnDestroy = new GameObj2D(game, il_boss_explodeEm);
            meshGameObj.objOnDestroy.addParticleEmitter(il_boss_explodeEm5);
            meshGameObj.objOnDestroy.addParticleEmitter(il_boss_explodeEm4);
            meshGameObj.objOnDestroy.addParticleEmitter(il_boss_explodeEm3);
            // Draw later passes the armada's pos along with this mesh, so the mesh follows the
            // armada, slams included.
            bossmesh = new Ship_Boss(game, meshGameObj, new Vector2(26f, 52f), calnoNor.player[0].diff, calnoNor.rn);
            // With these values a slam moves out 50 per frame and ends on the seventh frame at
            // offset 350, the first value above 300. It then returns 25 per frame for fourteen
            // frames back to exactly 0.
            slamspeed = 50;
            returnspeed = 25;
            slammax = 300;
            // Halved before any row is processed, so every processArmadaString call below sees the
            // halved values.
            gsx *= .5f;
            gsy *= .5f;
            #region surface
            // Each row string has 38 columns. shipy starts at 13 and drops by 2 per row, so row 1
            // of this pass lands at shipy -9.
            shipy=13;
            #region row 12
            processArmadaString("                                      ");
            #endregion

            #region row 11
            shipy-=2;
            processArmadaString("                                      ");
            #endregion

            #region row 10
            shipy -= 2;
            processArmadaString("                                      ");
            #endregion

            #region row 9
            shipy -= 2;
            processArmadaString("                                      ");
            #endregion

            #region row 8
            shipy -= 2;
            processArmadaString("                                      ");
            #endregion

            #region row 7
            shipy -= 2;
            processArmadaString("                                      ");
            #endregion

            #region row 6
            shipy -= 2;
            processArmadaString("      0                               ");
            #endregion

            #region row 5
            shipy -= 2;
            processArmadaString("     0                                ");
            #endregion

            #region row 4
            shipy -= 2;
            processArmadaString("   0                                  ");
            #endregion

            #region row 3
            shipy -= 2;
            processArmadaString(" 0                                    ");
            #endregion

            #region row 2
            shipy -= 2;
            processArmadaString(" 0           00                00     ");
            #endregion

            #region row 1
            shipy -= 2;
            processArmadaString("00 0           0      0               ");
            #endregion

            #endregion

            #region bob
            // The second pass restarts at shipy 13 and lays out thirteen rows, ending at shipy -11
            // for row 0. It covers the first pass's row positions plus one more.
            shipy = 13;
            #region row 12
            processArmadaString("      2233       3  2      2233       ");
            #endregion

            #region row 11
            shipy -= 2;
            processArmadaString("      12        2   2        113      ");
            #endregion

            #region row 10
            shipy -= 2;
            processArmadaString("       1112     13 3 2     11112      ");
            #endregion

            #region row 9
            shipy -= 2;
            processArmadaString("        1123   11111123   1112        ");
            #endregion

            #region row 8
            shipy -= 2;
            processArmadaString("        1113  11bbbbbb23 1112         ");
            #endregion

            #region row 7
            shipy -= 2;
            processArmadaString("    h      1111bbbbbbbb1111       d   ");
            #endregion

            #region row 6
            shipy -= 2;
            processArmadaString("       1221111bbbbbbbbbbb1113333      ");
            #endregion

            #region row 5
            shipy -= 2;
            processArmadaString("      1111111bbbbbbbbbbbb1111122      ");
            #endregion

            #region row 4
            shipy -= 2;
            processArmadaString("    111111111bbbbbbbbbbbb111111122    ");
            #endregion

            #region row 3
            shipy -= 2;
            processArmadaString("  11111111111bbbbbbbbbbb111111111123  ");
            #endregion

            #region row 2
            shipy -= 2;
            processArmadaString("  11111        1bbbbbbb11        1123 ");
            #endregion

            #region row 1
            shipy -= 2;
            processArmadaString("  1             111111            112 ");
            #endregion

            #region row 0
            shipy -= 2;
            processArmadaString("          z                z          ");
            #endregion
            #endregion
        }

        public override void slamSide(PlatformerLevel_IAIS lev)
        {
            // Calls made while a slam is still moving out or back are ignored, so ships are
            // swapped at most once per slam.
            if (!isSlamming && !isReturning)
            {
                isSlamming = true;
                isReturning = false;
                slamOffset = 0;

                // Each of the five swaps picks a random index in the first half, appends the
                // replacement at the end with the old ship's position and 200 health, then removes
                // the old ship, so the count is unchanged. With more than six ships, no pick
                // reaches a ship added in this call: for 7 ships the range is 0 to 2, while after
                // four swaps the new ships sit at 3 to 6.
                if (enemyShip.Count > 6)
                {
                    int ra = calnoNor.rn.Next(enemyShip.Count >> 1);
                    
                    enemyShip.Add(new Ship_Homer(calnoNor, obj_ship_Homer, enemyShip[ra].pos, calnoNor.player[0].diff, calnoNor.rn));
                    enemyShip[enemyShip.Count - 1].health = 200;

                    // ra is below the appended index, so removing it leaves the new ship in the
                    // list; later entries shift down by one.
                    enemyShip.RemoveAt(ra);
                    
                    
                    ra = calnoNor.rn.Next(enemyShip.Count >> 1);

                    enemyShip.Add(new Ship_Homer(calnoNor, obj_ship_Homer, enemyShip[ra].pos, calnoNor.player[0].diff, calnoNor.rn));
                    enemyShip[enemyShip.Count - 1].health = 200;

                    enemyShip.RemoveAt(ra);
                    
                    
                    ra = calnoNor.rn.Next(enemyShip.Count >> 1);

                    enemyShip.Add(new Ship_Dropper(calnoNor, obj_ship_Dropper, enemyShip[ra].pos, calnoNor.player[0].diff, calnoNor.rn));
                    enemyShip[enemyShip.Count - 1].health = 200;

                    enemyShip.RemoveAt(ra);
                    
                    
                    ra = calnoNor.rn.Next(enemyShip.Count >> 1);

                    enemyShip.Add(new Ship_ZigZag(calnoNor, obj_ship_ZigZag, enemyShip[ra].pos, calnoNor.player[0].diff, calnoNor.rn));
                    enemyShip[enemyShip.Count - 1].health = 200;

                    enemyShip.RemoveAt(ra);
                    
                    
                    ra = calnoNor.rn.Next(enemyShip.Count >> 1);

                    enemyShip.Add(new Ship_ZigZag(calnoNor, obj_ship_ZigZag, enemyShip[ra].pos, calnoNor.player[0].diff, calnoNor.rn));
                    enemyShip[enemyShip.Count - 1].health = 200;

                    enemyShip.RemoveAt(ra);
                }

                // Runs only when a slam starts, after the swaps.
                base.slamSide(lev);
            }
        }

        public override void Update(PlatformerLevel_IAIS lev, GameTime gameTime, Vector2 cam, GameElement2D playerEl)
        {
            // While slamming or returning, Update returns early, so the mesh, the kill check and
            // base.Update all wait until the armada is back.
            if (isSlamming)
            {
                pos.X += slamspeed;
                screenPos.X += slamspeed;
                slamOffset += slamspeed;

                // The test is strictly above slammax, so the switch, screen shake and explosion
                // sound happen once, on the frame the offset first exceeds 300.
                if (slamOffset > slammax)
                {
                    isSlamming = false;
                    isReturning = true;

                    lev.ShakeScreen();
                    calnoNor.audioHandler.PlayGameSound(lev.snd_explosion);
                }
                return;
            }

            else if (isReturning)
            {
                pos.X -= returnspeed;
                screenPos.X -= returnspeed;
                slamOffset -= returnspeed;

                // If the last step overshoots below zero, subtracting the negative offset moves
                // pos.X back by the overshoot. With 350 and 25 the offset lands on 0, so nothing
                // changes.
                if (slamOffset <= 0)
                {
                    pos.X -= slamOffset;

                    isReturning = false;
                }
                
                return;
            }


            // In the normal state the mesh is stepped twice per frame.
            bossmesh.Update();
            bossmesh.Update();
            // The fight ends in two stages. The first frame with no ships starts the mesh's
            // destruction, and later frames wait for bossmesh.destroyed before marking the armada
            // destroyed and hiding it.
            if (waitforbosstodie)
            {
                if (bossmesh.destroyed)
                {
                    waitforbosstodie = false;
                    destroyed = true;
                    this.Hide();
                }
            }
            else
            {
                // Checked only while not waiting, so the sound and the destroy call happen once.
                if (enemyShip.Count < 1) // kill boss
                {
                    calnoNor.audioHandler.PlayGameSound(lev.snd_explosion);
                    // X goes back to 26, the value the mesh was created with, before it is
                    // destroyed.
                    bossmesh.pos.X = 26;
                    bossmesh.destroy();
                    waitforbosstodie = true;
                }
            }


            // The base update runs on every normal frame, including while waiting for the mesh to
            // finish.
            base.Update(lev, gameTime, cam, playerEl);
        }

        public override void Draw(GameTime gameTime, Vector2 cam)
        {
            // The mesh is drawn only while Visible, and before base.Draw.
            if (Visible)
            {
                bossmesh.Draw(calnoNor.alphaBatch, cam, pos);
            }
            base.Draw(gameTime, cam);
        }
    }
}
