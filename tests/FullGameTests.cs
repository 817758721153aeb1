/*
 * End-to-end tests that drive the whole game through a GameHarness by touching menu elements by
 * id, pressing keys and stepping frames. Each then checks the saved player data, the type of the
 * running level and the menu labels. Tests that take a storage folder start a second harness on
 * that folder to read back what the first one wrote, and delete the folder in finally.
 * NewGameInFirstSlot is the shared path into Level 1 for the full-game tests, and the trial test
 * builds its harness without arguments.
 */
using System.IO;
using System.Linq;
using DalneLor;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Jobs behind the purchase check; only these tests' own call opens the full game.
    /// </summary>
    public class FullGameTests
    {
        static string[] Labels(PlatformerMenu menu)
        {
            // Returns the label text of the first els entries of el that use a label, in element
            // order.
            return menu.el.Take(menu.els).Where(e => e.gameObj2D.useLabel).Select(e => e.gameObj2D.label).ToArray();
        }

        /// <summary>
        /// Start Mission, the empty first slot and Easy: Level 1 starts in slot 0.
        /// </summary>
        static PlayGame NewGameInFirstSlot(GameHarness h)
        {
            MenuScreens menu = h.ToMainMenu();
            // The save-slot path only appears while saving is enabled for the first player.
            Assert.False(h.game.player[0].saveGameDisabled);
            GameHarness.Touch(menu.currentMenu, -20);
            h.MenuUp<SaveSlotMenu>();
            // Five EMPTY SLOT labels show that this harness holds no saved game yet.
            Assert.Equal(5, Labels(menu.currentMenu).Count(l => l == "EMPTY SLOT"));
            GameHarness.Touch(menu.currentMenu, -23);
            h.MenuUp<DifficultyMenu>();
            GameHarness.Touch(menu.currentMenu, -8);
            // Returns once a level is running.
            return h.LevelUp();
        }

        [Fact]
        public void PassedLevelIsSavedInTheSlotWithShieldAndDroneAndLoadingTheSlotResumesThere()
        {
            using (GameHarness h = new GameHarness(false))
            {
                PlayGame pg = NewGameInFirstSlot(h);
                Assert.IsType<Level_1>(pg.level);
                Assert.Equal(4, pg.levelNum);
                Assert.Equal(0, pg.gameSlotNum);
                // The shield and left drone are shown before passing, so the save must record
                // them, while the right drone stays hidden as a control.
                pg.levelp.Shield.Show();
                pg.levelp.DroneLeft.Show();
                h.PassLevel(pg);
                // Passing a level with levelNum 4 stores 5, the next level, in slot 0's saved
                // level.
                Assert.Equal(5, h.game.savablePlayerGames.level[0]);
                Assert.True(h.game.savablePlayerGames.shieldVisible[0]);
                Assert.True(h.game.savablePlayerGames.droneleftVisible[0]);
                Assert.False(h.game.savablePlayerGames.dronerightVisible[0]);

                // Save and exit from the pause menu of Level 2, then load the slot.
                PlatformerLevel_IAIS level = h.LevelUp().levelp;
                h.Press(2, Keys.Enter);
                h.Step(30);
                // Confirms that pause-menu entry 3 is save and exit before the three Down presses
                // move to it.
                Assert.Equal("saveexit", GameHarness.Field<BelvoMex.Menu.Menu>(level, "pauseMenu").menuElement[3].retval);
                for (int i = 0; i < 3; i++) { h.Press(2, Keys.Down); }
                h.Press(2, Keys.Space);
                MenuScreens menu = h.MenuUp<MainMenu>();
                // The exit type shows that the level left through save and exit rather than ending
                // the game.
                Assert.Equal(LevelExitType.SaveAndExit, level.levelExitType);
                GameHarness.Touch(menu.currentMenu, -20);
                h.MenuUp<SaveSlotMenu>();
                // The slot's labels reflect the progress that was saved.
                Assert.Contains("Level 2 (Easy)", Labels(menu.currentMenu));
                Assert.Contains("Health: 100%", Labels(menu.currentMenu));
                GameHarness.Touch(menu.currentMenu, -23);
                // Escape is held while the slot's level loads and released just after.
                GameHarness.Keys(Keys.Escape);
                pg = h.LevelUp();
                GameHarness.Keys();
                Assert.IsType<Level_2>(pg.level);
                // The loaded level restores the same shield and drone states that were saved.
                Assert.True(pg.levelp.Shield.Visible);
                Assert.True(pg.levelp.DroneLeft.Visible);
                Assert.False(pg.levelp.DroneRight.Visible);
            }
        }

        [Fact]
        public void LevelsOneToSixAndTheBossPlayInTurnAndBeatingTheBossEndsTheGameAndClearsTheSlot()
        {
            using (GameHarness h = new GameHarness(false))
            {
                PlayGame pg = NewGameInFirstSlot(h);
                // Each level must come up in this order after the previous one is passed.
                foreach (System.Type type in new[] { typeof(Level_1), typeof(Level_2), typeof(Level_3), typeof(Level_4), typeof(Level_5), typeof(Level_6) })
                {
                    pg = h.LevelUp();
                    Assert.IsType(type, pg.level);
                    h.Step(30);
                    h.PassLevel(pg);
                }
                pg = h.LevelUp();
                Assert.IsType<Level_Boss>(pg.level);
                h.Step(30);
                h.PassLevel(pg);
                // The boss level reports levelNum 11.
                Assert.Equal(11, pg.levelNum);
                Assert.Equal(LevelExitType.EndGame, pg.levelp.levelExitType);
                // Ending the game resets slot 0's saved level to 0.
                Assert.Equal(0, h.game.savablePlayerGames.level[0]);
                h.MenuUp<MainMenu>();
                // Level 11 builds nothing, so the finished boss level is not put back in play.
                Assert.DoesNotContain(h.game.Components, c => c is Level_Boss);
                // Every level beaten in a mission unlocks the four later practice levels.
                Assert.All(h.game.savablePlayerSettings.levelUnlocked, Assert.True);
            }
        }

        [Fact]
        public void EndGameScoreEntersTheHighScoresWhichTheMainMenuShowsOnTheNextStart()
        {
            // One folder shared by both harnesses, so the second sees what the first saved.
            string storage = GameHarness.TempStorage();
            try
            {
                string gamer;
                using (GameHarness h = new GameHarness(false, storage))
                {
                    PlayGame pg = NewGameInFirstSlot(h);
                    PlatformerLevel_IAIS level = pg.levelp;
                    // The score is added before pausing, so the end-game exit records it.
                    level.scoreDisplay.addScore(1234);
                    h.Step(2);
                    h.Press(2, Keys.Enter);
                    h.Step(30);
                    // The same key sequence used to reach save and exit in the Level 2 test gives
                    // EndGame here in Level 1, as checked below.
                    for (int i = 0; i < 3; i++) { h.Press(2, Keys.Down); }
                    h.Press(2, Keys.Space);
                    h.MenuUp<MainMenu>();
                    Assert.Equal(LevelExitType.EndGame, level.levelExitType);
                    gamer = h.game.player[0].GamerName;
                    // The score becomes the top high-score entry.
                    Assert.Equal(1234, h.game.highScoreList.highScore[0]);
                }
                using (GameHarness h = new GameHarness(false, storage))
                {
                    MenuScreens menu = h.ToMainMenu();
                    // The second start must load the name saved by the first.
                    Assert.Equal(gamer, h.game.highScoreList.highScoreName[0]);
                    Assert.Contains("1234", Labels(menu.currentMenu));
                    Assert.Contains(gamer, Labels(menu.currentMenu));
                }
            }
            finally { Directory.Delete(storage, true); }
        }

        [Fact]
        public void BeatenLevelsAndUnlocksAreSavedAndShownInThePracticeMenu()
        {
            string storage = GameHarness.TempStorage();
            try
            {
                using (GameHarness h = new GameHarness(false, storage))
                {
                    PlayGame pg = NewGameInFirstSlot(h);
                    // Passes three levels in a row in slot 0.
                    for (int i = 0; i < 3; i++) { h.PassLevel(h.LevelUp()); }
                }
                using (GameHarness h = new GameHarness(false, storage))
                {
                    MenuScreens menu = h.ToMainMenu();
                    h.ChooseDifficulty(menu, -45, -8);
                    menu = h.MenuUp<PracticeLevelsMenu>();
                    PlatformerMenu practice = menu.currentMenu;
                    Assert.True(h.game.savablePlayerSettings.levelHasBeenBeaten[3]);
                    // One beaten marker appears for each of the three passed levels.
                    Assert.Equal(3, practice.el.Take(practice.els).Count(e => e.gameObj2D.name == "MenuScreen\\beaten"));
                    // Level 4 is unlocked; levels 5, 6 and the boss keep their locks.
                    Assert.NotNull(GameHarness.Element(practice, -41));
                    Assert.Equal(3, practice.el.Take(practice.els).Count(e => e.gameObj2D.name == "MenuScreen\\locked"));
                    GameHarness.Touch(practice, -242);
                    h.Step(5);
                    // After 5 frames, the touched element's id is the practice menu's collision
                    // result.
                    Assert.Equal(-242, practice.playerColResult);
                }
            }
            finally { Directory.Delete(storage, true); }
        }

        [Fact]
        public void OptionsAreLoadedOnTheNextStartAndARestartAfterDeathReloadsTheSlot()
        {
            string storage = GameHarness.TempStorage();
            try
            {
                using (GameHarness h = new GameHarness(false, storage))
                {
                    MenuScreens menu = h.ToMainMenu();
                    GameHarness.Touch(menu.currentMenu, -21);
                    h.StepUntil(() => menu.optionsMenu != null);
                    h.Step(30);
                    // Two Down presses and Space toggle the option that the assertion below
                    // checks.
                    h.Press(2, Keys.Down);
                    h.Press(2, Keys.Down);
                    h.Press(2, Keys.Space);
                    h.Press(2, Keys.Escape);
                    h.MenuUp<MainMenu>();
                    Assert.True(h.game.player[0].gpad.rumbleDisabled);
                }
                using (GameHarness h = new GameHarness(false, storage))
                {
                    PlayGame pg = NewGameInFirstSlot(h);
                    // The new harness reads the rumble option back from storage.
                    Assert.True(h.game.player[0].gpad.rumbleDisabled);
                    pg.levelp.scoreDisplay.addScore(500);
                    h.PassLevel(pg);
                    int savedScore = h.game.savablePlayerGames.score[0];
                    // At least 500, since passing the level may add more to the score.
                    Assert.True(savedScore >= 500);

                    PlatformerLevel_IAIS level = h.LevelUp().levelp;
                    level.scoreDisplay.addScore(700);
                    // A hit of 1000 takes the player from full health to death.
                    level.hitPlayer(1000);
                    // The skull ends in a pause menu of restart, save and exit, and end.
                    h.StepUntil(() => level.paused, 1000);
                    h.Step(30);
                    // Space picks the first pause entry, which the exit-type check shows is
                    // restart.
                    h.Press(2, Keys.Space);
                    h.StepUntil(() => pg.level != level);
                    Assert.Equal(LevelExitType.RestartLevel, level.levelExitType);
                    pg = h.LevelUp();
                    Assert.IsType<Level_2>(pg.level);
                    // Restarting reloads the slot, so the 700 added in Level 2 is gone and health
                    // is full again.
                    Assert.Equal(savedScore, h.game.player[0].score);
                    Assert.Equal(100f, h.game.player[0].health);
                }
            }
            finally { Directory.Delete(storage, true); }
        }

        [Fact]
        public void InTrialTheMissionHasNoSaveSlotAndNothingIsSaved()
        {
            using (GameHarness h = new GameHarness())
            {
                MenuScreens menu = h.ToMainMenu();
                GameHarness.Touch(menu.currentMenu, -20);
                h.MenuUp<DifficultyMenu>();
                GameHarness.Touch(menu.currentMenu, -8);
                PlayGame pg = h.LevelUp();
                // A gameSlotNum of -1 means the mission runs without a save slot.
                Assert.Equal(-1, pg.gameSlotNum);
                Assert.IsType<Level_T1>(pg.level);
                pg.levelp.scoreDisplay.addScore(100);
                h.PassLevel(pg);
                h.PassLevel(h.LevelUp());
                // Two levels are passed, yet the only file written anywhere in storage may be
                // HighScores.
                Assert.DoesNotContain(Directory.GetFiles(h.storage, "*", SearchOption.AllDirectories), f => !f.EndsWith("HighScores"));
            }
        }
    }
}
