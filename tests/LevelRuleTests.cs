/*
 * Runs real levels through the game harness and checks the rules of a level by what they visibly
 * do to score, weapons, shield, drones, hidden elements, hazards, the safety net and gems. Each
 * test builds its own harness in a using block and reaches a level through one of two helpers that
 * walk the menus. It then moves the player with Place, Touch and key presses and advances frames
 * with Step or StepUntil. Shown finds an element by its collision result and calls Show on it
 * before the test touches it. Private state is read through GameHarness.Field or by reflection.
 */
using System.Linq;
using System.Reflection;
using BelvoMex;
using BelvoMex.Game2D;
using BelvoMex.Game2D.Platformer;
using DalneLor;
using DalneLor.Visualizations;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The rules a level plays by: weapons, power-ups, armadas revealing elements, hazards, gems.
    /// </summary>
    public class LevelRuleTests
    {
        /// <summary>
        /// Trial level 1 on Easy, from the main menu's trial mission.
        /// </summary>
        static PlatformerLevel_IAIS TrialLevel1(GameHarness h)
        {
            h.ChooseDifficulty(h.ToMainMenu(), -20, -8);
            // LevelUp hands back the PlayGame, and levelp is the level the tests drive from here
            // on.
            return h.LevelUp().levelp;
        }

        /// <summary>
        /// Level 6 on Normal as a practice level of the full game, its lock opened in the settings.
        /// </summary>
        static PlatformerLevel_IAIS Level6(GameHarness h)
        {
            MenuScreens menu = h.ToMainMenu();
            // The fresh settings have all four entries of levelUnlocked set. They are saved under
            // the player's gamer name before ChooseDifficulty, so they are already stored when the
            // practice menu is reached.
            SavablePlayerSettings settings = new SavablePlayerSettings();
            settings.levelUnlocked = new[] { true, true, true, true };
            h.game.storageHandler.SaveGameData(h.game, h.game.player[0].GamerName, "Settings", settings, null);
            h.ChooseDifficulty(menu, -45, -9);
            menu = h.MenuUp<PracticeLevelsMenu>();
            GameHarness.Touch(menu.currentMenu, -43);
            PlatformerLevel_IAIS level = h.LevelUp().levelp;
            // Fails here if the touch opened another level, rather than letting later element
            // lookups fail somewhere less clear.
            Assert.IsType<Level_6>(level);
            return level;
        }

        /// <summary>
        /// Reads only the first els entries of el and takes the first one with a matching collision
        /// result and no master. First throws when nothing matches, which fails the calling test.
        /// </summary>
        static PlatformerWorldElement Shown(PlatformerLevel_IAIS level, int colResult)
        {
            PlatformerWorldElement element = level.el.Take(level.els).First(e => e.gameObj2D.colResult == colResult && e.master == null);
            element.Show();
            return element;
        }

        /// <summary>
        /// Waits for the first armada to show, then 120 more frames, and places the player under
        /// its middle ship. With 38 ships that is index 19. The x is armada.pos.X plus the ship's
        /// pos.X plus 8, because a ship's position is added to the armada's. C is then held until a
        /// ship is gone, with a limit of 600.
        /// </summary>
        [Fact]
        public void MissilesFromTheRightTriggerShootDownShipsForScore()
        {
            using (GameHarness h = new GameHarness())
            {
                PlatformerLevel_IAIS level = TrialLevel1(h);
                EnemyArmada armada = level.enemyArmada[0];
                h.StepUntil(() => armada.Visible);
                h.Step(120);
                int ships = armada.enemyShip.Count;
                EnemyShip target = armada.enemyShip[ships / 2];
                GameHarness.Place(level, new Vector2(armada.pos.X + target.pos.X + 8, level.player_el.pos.Y));
                GameHarness.Keys(Keys.C);
                h.StepUntil(() => armada.enemyShip.Count < ships, 600);
                // Clears the held keys so that C does not stay pressed for later steps.
                GameHarness.Keys();
                Assert.True(h.game.player[0].score > 0);
                Assert.Contains(level.weapon, w => w is Missile);
            }
        }

        [Fact]
        public void PowerUpsGiveTheirWeaponsShieldAndDrones()
        {
            using (GameHarness h = new GameHarness(false))
            {
                PlatformerLevel_IAIS level = Level6(h);
                // Pairs each collision result with the weapon its pickup should select. After two
                // frames the weapon type must match, and Z is then pressed so each kind ends up in
                // level.weapon for the checks below.
                foreach (var (colResult, weapon) in new[] { (-100, WeaponType.MultiShot), (-102, WeaponType.Laser), (-103, WeaponType.BigBoomer) })
                {
                    GameHarness.Touch(level, Shown(level, colResult).gameObj2D.colResult);
                    h.Step(2);
                    Assert.Equal(weapon, level.weaponType);
                    h.Press(2, Keys.Z);
                }
                Assert.Contains(level.weapon, w => w is MultiShot);
                Assert.Contains(level.weapon, w => w is Laser);
                Assert.Contains(level.weapon, w => w is BigBoomer);
                // The one press of Z while the boomer was selected used up its count.
                Assert.Equal(0, level.bigBoomerCount);
                // With the boomer spent the left trigger falls back to the laser.
                Assert.Equal(WeaponType.Laser, level.weaponType);

                // The first drone pickup is destroyed once it is taken, so the filter on
                // !destroyed finds the second one on the next pass.
                foreach (int i in new[] { 0, 1 })
                {
                    PlatformerWorldElement drone = level.el.Take(level.els).Where(e => e.gameObj2D.colResult == -101 && !e.destroyed).First();
                    // The camera first follows the player up to the pickup, as climbing there does.
                    GameHarness.Place(level, drone.pos + new Vector2(0, 1));
                    h.Step(60);
                    // Show is called after the camera move. The player is then placed one pixel
                    // below the pickup again and collects it within two frames.
                    drone.Show();
                    GameHarness.Place(level, drone.pos + new Vector2(0, 1));
                    h.Step(2);
                }
                Assert.True(level.DroneLeft.Visible);
                Assert.True(level.DroneRight.Visible);

                Assert.False(level.Shield.Visible);
                GameHarness.Touch(level, Shown(level, -104).gameObj2D.colResult);
                h.Step(2);
                Assert.True(level.Shield.Visible);
                Assert.IsType<Vis_shield>(level.currentVis);

                // A hit takes the shield's strength before the player's health.
                float health = h.game.player[0].health;
                level.hitPlayer(10);
                Assert.Equal(health, h.game.player[0].health);
                Assert.Equal(75f, level.Shield.health);
            }
        }

        /// <summary>
        /// Checks 38 ships from the level's armada string. It then calls the private
        /// processArmadaString by reflection with "SD" and checks the last two ships: a
        /// Ship_Swooper_L at x 0 and a Ship_Dropper.
        /// </summary>
        [Fact]
        public void ArmadaRowsPutAShipInEveryColumnAndArmoredShipsTurnIntoPlainOnes()
        {
            using (GameHarness h = new GameHarness())
            {
                PlatformerLevel_IAIS level = TrialLevel1(h);
                EnemyArmada armada = level.enemyArmada[0];
                // Rows "p p p p p p p p p p" and " p p p p p p p p p", twice.
                Assert.Equal(38, armada.enemyShip.Count);
                typeof(EnemyArmada).GetMethod("processArmadaString", BindingFlags.Instance | BindingFlags.NonPublic)
                    .Invoke(armada, new object[] { "SD" });
                EnemyShip swooper = armada.enemyShip[^1], dropper = armada.enemyShip[^2];
                Assert.IsType<Ship_Swooper_L>(swooper);
                Assert.Equal(0f, swooper.pos.X);
                Assert.IsType<Ship_Dropper>(dropper);
                // Each armored ship carries its plain sprite name plus "_armor". A damage of
                // 100000 only takes the armor away, leaving the plain sprite and a ship that is
                // not destroying. The next damage of 1 then starts its destruction.
                foreach (var (ship, plain) in new[] { (swooper, "Ships\\ani_ship_swooper"), (dropper, "Ships\\ani_ship_dropper") })
                {
                    Assert.Equal(plain + "_armor", ship.gameObj2D.name);
                    ship.damage(100000);
                    Assert.Equal(plain, ship.gameObj2D.name);
                    Assert.False(ship.destroying);
                    ship.damage(1);
                    Assert.True(ship.destroying);
                }
            }
        }

        [Fact]
        public void ADestroyedArmadaRevealsTheElementsItTriggers()
        {
            using (GameHarness h = new GameHarness())
            {
                PlatformerLevel_IAIS level = TrialLevel1(h);
                EnemyArmada armada = level.enemyArmada[0];
                // Collects the disabled top-level elements that wait on armada 0 with 0 ships
                // left, leaving out safety nets. NotEmpty keeps the test from passing on an empty
                // set.
                PlatformerWorldElement[] triggered = level.el.Take(level.els)
                    .Where(e => e.armadaNumTrigger == 0 && e.shipsLeftTrigger == 0 && e.master == null && !(e is PlatSafetyNet) && !e.Enabled).ToArray();
                Assert.NotEmpty(triggered);
                h.StepUntil(() => armada.Visible);
                int ships = armada.enemyShip.Count;
                // Every ship is hit once for 100000 and no shot is fired, which is the case the
                // efficiency message below counts.
                foreach (EnemyShip ship in armada.enemyShip) { ship.damage(100000); }
                h.StepUntil(() => armada.destroyed, 600);
                // Two more frames after destroyed turns true let the reveal and the message take
                // effect.
                h.Step(2);
                Assert.All(triggered, e => Assert.True(e.Enabled));
                Assert.IsType<Vis_new_platform>(level.currentVis);
                // Cleared without a shot, the wave counts as cleared with one: 100% a ship.
                Assert.Contains("EFFICIENCY BONUS " + 100 * ships + "%", new[] {
                    GameHarness.Field<string>(level.levelDisplay, "message"), GameHarness.Field<string>(level.levelDisplay, "nextMessage") });
            }
        }

        /// <summary>
        /// Works on level 6 on Normal. It checks that the -1 hazard takes 5 once and that the -777
        /// beam sets the private paralyzed flag after one frame with the player inside it. A
        /// VanishingPlatform, found by type name, must lose collision while hidden and get square
        /// collision back when shown, each within 200 frames. The conveyor-2 element must push the
        /// player along.
        /// </summary>
        [Fact]
        public void HazardsHurtParalyzeCatchVanishAndBlow()
        {
            using (GameHarness h = new GameHarness(false))
            {
                PlatformerLevel_IAIS level = Level6(h);
                float health = h.game.player[0].health;
                GameHarness.Touch(level, Shown(level, -1).gameObj2D.colResult);
                h.Step(2);
                // Normal takes 5 a hit, and the hit safety spares the next frames.
                Assert.Equal(health - 5, h.game.player[0].health);
                h.Step(2);
                Assert.Equal(health - 5, h.game.player[0].health);

                PlatformerWorldElement beam = Shown(level, -777);
                // Visible is set as well as Show, so the beam is visible in the frame where the
                // player overlaps it.
                beam.Visible = true;
                GameHarness.Place(level, beam.pos + new Vector2(0, 1));
                h.Step(1);
                Assert.True(GameHarness.Field<bool>(level, "paralyzed"));

                PlatformerWorldElement vanishing = level.el.Take(level.els).First(e => e.GetType().Name == "VanishingPlatform");
                vanishing.Show();
                h.StepUntil(() => !vanishing.Visible, 200);
                Assert.Equal(CollisionType2D.none, vanishing.collisionType);
                h.StepUntil(() => vanishing.Visible, 200);
                Assert.Equal(CollisionType2D.square, vanishing.collisionType);

                PlatformerWorldElement blower = level.el.Take(level.els).First(e => e.conveyor == 2);
                blower.Show();
                GameHarness.Place(level, blower.pos + new Vector2(16, -33));
                h.Step(10);
                float x = level.player_el.pos.X;
                h.Step(10);
                // Ten frames of settling come first. Over the next 10 frames x grows by exactly
                // 20, that is 2 to the right per frame.
                Assert.Equal(x + 20, level.player_el.pos.X);
            }
        }

        /// <summary>
        /// Starts the player at x 300, 11 tiles of 32 (352 pixels) above the net. The net must be
        /// enabled by the time playerColResult reads -5, within 300 frames. After 20 more frames
        /// the player must rest 30 to 32 pixels above the net's y.
        /// </summary>
        [Fact]
        public void ASafetyNetShowsBelowAFallingPlayerAndCatchesHim()
        {
            using (GameHarness h = new GameHarness())
            {
                PlatformerLevel_IAIS level = TrialLevel1(h);
                PlatformerWorldElement net = level.el.Take(level.els).First(e => e is PlatSafetyNet);
                Assert.False(net.Enabled);
                GameHarness.Place(level, new Vector2(300, net.pos.Y - 11 * 32));
                h.StepUntil(() => level.playerColResult == -5, 300);
                Assert.True(net.Enabled);
                h.Step(20);
                Assert.InRange(level.player_el.pos.Y, net.pos.Y - 32, net.pos.Y - 30);
            }
        }

        [Fact]
        public void GemsCountAndScore()
        {
            using (GameHarness h = new GameHarness())
            {
                PlatformerLevel_IAIS level = TrialLevel1(h);
                // A gem is found by collision result 10 and collected by placing the player one
                // pixel below it. The private gotDiamonds must read 1 and the score must rise by
                // 10. Destroying and destroyed are both accepted, since two frames may already
                // finish its removal.
                PlatformerWorldElement gem = Shown(level, 10);
                int score = h.game.player[0].score;
                GameHarness.Place(level, gem.pos + new Vector2(0, 1));
                h.Step(2);
                Assert.Equal(1, GameHarness.Field<int>(level, "gotDiamonds"));
                Assert.Equal(score + 10, h.game.player[0].score);
                Assert.True(gem.destroying || gem.destroyed);
            }
        }
    }
}
