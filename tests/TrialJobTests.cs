/*
 * Each test opens a fresh GameHarness in a using block, so the game is disposed even when an
 * assertion fails, and walks it to the main menu. It then drives one trial-mode path with
 * simulated key presses, stepped frames and touched menu result values. Private state such as
 * pause menus, video players and scroll positions is read through GameHarness.Field by name, so
 * renaming those fields breaks these tests. Waits go through StepUntil, some passing 300 as a
 * second argument, and the screen that should then be up is checked afterwards.
 */
using System.Linq;
using BelvoMex;
using BelvoMex.Menu;
using DalneLor;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The jobs a user reaches from the main menu in trial mode (the store stand-in answers unpaid).
    /// </summary>
    public class TrialJobTests
    {
        [Fact]
        public void TrialMissionPlaysTheThreeTrialLevelsThenTheDemoSlideshowUntilB()
        {
            using (GameHarness h = new GameHarness())
            {
                MenuScreens menu = h.ToMainMenu();
                h.ChooseDifficulty(menu, -20, -9);
                PlayGame pg = h.LevelUp();
                // The first LevelUp is checked only for its slot number of -1, so the trial levels
                // begin with the second LevelUp, inside the loop.
                Assert.Equal(-1, pg.gameSlotNum);
                // Order matters: each LevelUp must bring the next type in T1, T2, T3 order, player
                // 0's difficulty must read 1 in each, and each level must be passed before the
                // next LevelUp.
                foreach (System.Type level in new[] { typeof(Level_T1), typeof(Level_T2), typeof(Level_T3) })
                {
                    pg = h.LevelUp();
                    Assert.IsType(level, pg.level);
                    Assert.Equal(1, h.game.player[0].diff);
                    h.PassLevel(pg);
                }
                pg = h.LevelUp();
                Assert.IsType<TrialDemoSlideshow>(pg.level);
                // The video player is read before stepping so that the same object can be checked
                // again after leaving. The 120 frames come before the check that its video is set.
                object videoPlayer = GameHarness.Field<object>(pg.level, "videoPlayer");
                h.Step(120);
                Assert.NotNull(GameHarness.Field<object>(videoPlayer, "video"));
                h.Press(2, Keys.Escape);
                h.MenuUp<MainMenu>();
                // Going back stops the background video.
                Assert.Null(GameHarness.Field<object>(videoPlayer, "video"));
            }
        }

        /// <summary>
        /// Reads the level's private pauseMenu field, whose entries' retval strings the pause test
        /// compares in order.
        /// </summary>
        static Menu PauseMenu(PlatformerLevel_IAIS level)
        {
            return GameHarness.Field<Menu>(level, "pauseMenu");
        }

        [Fact]
        public void PauseMenuContinuesOpensOptionsAndEndsTheGame()
        {
            using (GameHarness h = new GameHarness())
            {
                MenuScreens menu = h.ToMainMenu();
                h.ChooseDifficulty(menu, -20, -8);
                PlatformerLevel_IAIS level = h.LevelUp().levelp;

                // Enter pauses the level. The 30 frames after the entry check pass before Space
                // selects the first entry, continue, and StepUntil then waits for paused to clear.
                h.Press(2, Keys.Enter);
                Assert.True(level.paused);
                // Saving is off in trial, so there is no restart or save-and-exit.
                Assert.Equal(new[] { "continue", "options", "endpost" }, PauseMenu(level).menuElement.Select(m => m.retval));
                h.Step(30);
                h.Press(2, Keys.Space);
                h.StepUntil(() => !level.paused, 300);

                // Escape brings the pause menu back here, and one Down moves to options. The test
                // waits for the level's optionsMenu field to be set, then for Escape to clear
                // optionsMenuUp.
                h.Press(2, Keys.Escape);
                h.Step(30);
                h.Press(2, Keys.Down);
                h.Press(2, Keys.Space);
                h.StepUntil(() => GameHarness.Field<OptionsMenu>(level, "optionsMenu") != null, 300);
                h.Step(30);
                h.Press(2, Keys.Escape);
                h.StepUntil(() => !GameHarness.Field<bool>(level, "optionsMenuUp"), 300);

                // Two Downs from continue reach endpost, the third retval listed above. Choosing
                // it must bring MainMenu back with the level's exit type set to EndGame.
                h.Press(2, Keys.Enter);
                h.Step(30);
                h.Press(2, Keys.Down);
                h.Press(2, Keys.Down);
                h.Press(2, Keys.Space);
                h.MenuUp<MainMenu>();
                Assert.Equal(LevelExitType.EndGame, level.levelExitType);
            }
        }

        [Fact]
        public void DeathInTrialShowsTheSkullAndEndsTheGameBackAtTheMenu()
        {
            using (GameHarness h = new GameHarness())
            {
                MenuScreens menu = h.ToMainMenu();
                h.ChooseDifficulty(menu, -20, -8);
                PlatformerLevel_IAIS level = h.LevelUp().levelp;
                // A hit of 1000 must leave health at exactly 0, not below. The skull must be the
                // current visualization right after the hit, before any frame is stepped.
                level.hitPlayer(1000);
                Assert.Equal(0f, h.game.player[0].health);
                Assert.IsType<DalneLor.Visualizations.Vis_Skull>(level.currentVis);
                h.MenuUp<MainMenu>();
                Assert.Equal(LevelExitType.EndGame, level.levelExitType);
            }
        }

        [Fact]
        public void PracticeLocksFullLevelsInTrialAndATrialLevelReturnsToThePracticeMenu()
        {
            using (GameHarness h = new GameHarness())
            {
                MenuScreens menu = h.ToMainMenu();
                h.ChooseDifficulty(menu, -45, -10);
                // These menu values must lead to PracticeLevelsMenu with player 0 at difficulty 2,
                // unlike the trial mission, which runs at 1.
                menu = h.MenuUp<PracticeLevelsMenu>();
                Assert.Equal(2, h.game.player[0].diff);
                // Every full level's portal reports the trial lock, whose popup the menu draws.
                Assert.Equal(7, menu.currentMenu.el.Take(menu.currentMenu.els).Count(e => e.gameObj2D.colResult == -245));
                // Touching the locked value must not start a level: after 10 frames the scene is
                // still MenuScreens and the menu's playerColResult holds -245.
                GameHarness.Touch(menu.currentMenu, -245);
                h.Step(10);
                Assert.Equal(-245, menu.currentMenu.playerColResult);
                Assert.True(h.ActiveScene is MenuScreens);

                // Touching -36 must start a practice PlayGame on Level_T2. Passing it returns to
                // PracticeLevelsMenu rather than going on to another level.
                GameHarness.Touch(menu.currentMenu, -36);
                PlayGame pg = h.LevelUp();
                Assert.True(pg.isPracticeLevel);
                Assert.IsType<Level_T2>(pg.level);
                h.PassLevel(pg);
                h.MenuUp<PracticeLevelsMenu>();
            }
        }

        [Fact]
        public void OptionsChangeTheSettingsAndLeadToTheAccomplishments()
        {
            using (GameHarness h = new GameHarness())
            {
                MenuScreens menu = h.ToMainMenu();
                // -21 opens the options. StepUntil waits for optionsMenu to exist, and 30 more
                // frames pass before any key is pressed.
                GameHarness.Touch(menu.currentMenu, -21);
                h.StepUntil(() => menu.optionsMenu != null);
                h.Step(30);
                // Each row's label names the setting that its controls change.
                Assert.Equal(new[] { "OptionsMenu\\music_volume", "OptionsMenu\\fx_volume", "OptionsMenu\\rumble", "OptionsMenu\\tips" },
                    menu.optionsMenu.menuElement.Take(4).Select(m => m.gameObj2D.name));
                // Ten frames of Right must raise the music volume above the value read just
                // before. Space on the same row must flip musicDisabled, again compared with the
                // prior value.
                float volume = h.game.audioHandler.musicVolume;
                h.Press(10, Keys.Right);
                Assert.True(h.game.audioHandler.musicVolume > volume);
                bool musicOff = h.game.audioHandler.musicDisabled;
                h.Press(2, Keys.Space);
                h.Step(2);
                Assert.NotEqual(musicOff, h.game.audioHandler.musicDisabled);
                // Two Downs pass fx_volume and reach the rumble row, where Space flips player 0's
                // rumbleDisabled.
                h.Press(2, Keys.Down);
                h.Press(2, Keys.Down);
                bool rumbleOff = h.game.player[0].gpad.rumbleDisabled;
                h.Press(2, Keys.Space);
                h.Step(2);
                Assert.NotEqual(rumbleOff, h.game.player[0].gpad.rumbleDisabled);
                h.Press(2, Keys.Escape);
                menu = h.MenuUp<MainMenu>();

                GameHarness.Touch(menu.currentMenu, -21);
                h.StepUntil(() => menu.optionsMenu != null);
                h.Step(30);
                // Four Downs move past the four setting rows to the next entry, which must open an
                // accomplishments menu of 10 elements.
                for (int i = 0; i < 4; i++) { h.Press(2, Keys.Down); }
                h.Press(2, Keys.Space);
                h.StepUntil(() => menu.accomplishmentsMenu != null);
                Assert.Equal(10, menu.accomplishmentsMenu.menuElement.Count);
                h.Step(30);
                h.Press(2, Keys.Escape);
                h.MenuUp<MainMenu>();
            }
        }

        [Fact]
        public void EachDocScrollsAndReturnsAndThePurchasePortalShowsTheStoreError()
        {
            using (GameHarness h = new GameHarness())
            {
                MenuScreens menu = h.ToMainMenu();
                // -22 opens DocsMenu. Each of the five values below then opens a doc screen, whose
                // private doc field holds the ScrollingDoc that is checked.
                GameHarness.Touch(menu.currentMenu, -22);
                h.MenuUp<DocsMenu>();
                foreach (int doc in new[] { -15, -16, -17, -18, -19 })
                {
                    GameHarness.Touch(menu.currentMenu, doc);
                    h.StepUntil(() => menu.currentDocScreen != null);
                    h.Step(30);
                    ScrollingDoc scrollingDoc = GameHarness.Field<ScrollingDoc>(menu.currentDocScreen, "doc");
                    // Only the Y of currentloc is compared. Thirty frames of Down must move it for
                    // the Help document, while other documents are not checked for movement.
                    float top = GameHarness.Field<Vector2>(scrollingDoc, "currentloc").Y;
                    h.Press(30, Keys.Down);
                    // Help has two pages (bg_Help0, bg_Help1), so it is taller than its frame and
                    // scrolls down; a one-page document fits its frame.
                    if (doc == -18)
                    {
                        Assert.True(GameHarness.Field<Vector2>(scrollingDoc, "currentloc").Y > top);
                    }
                    h.Press(2, Keys.Escape);
                    h.MenuUp<DocsMenu>();
                }
                // -34 must leave the scene on MenuScreens, with DocsMenu current, once one of its
                // first els elements carries the marketplace error label.
                GameHarness.Touch(menu.currentMenu, -34);
                h.StepUntil(() => menu.currentMenu is DocsMenu && menu.currentMenu.el.Take(menu.currentMenu.els)
                    .Any(e => e.gameObj2D.label == "Error Accessing Marketplace :("));
                Assert.True(h.ActiveScene is MenuScreens);

                // Back from the menus must return to the title screen, as in the start test.
                h.Press(2, Keys.Back);
                h.StepUntil(() => h.ActiveScene is TitleScreen);
            }
        }

        [Fact]
        public void ExitGamePortalClosesTheProgram()
        {
            using (GameHarness h = new GameHarness())
            {
                MenuScreens menu = h.ToMainMenu();
                // -14 must cause either Game's _shouldExit or the platform's _isExiting counter to
                // report an exit before StepUntil's 300 limit.
                GameHarness.Touch(menu.currentMenu, -14);
                // Game.Exit asks MonoGame's platform to end its run loop.
                h.StepUntil(() => GameHarness.Field<bool>(h.game, "_shouldExit")
                    || GameHarness.Field<int>(GameHarness.Field<object>(h.game, "Platform"), "_isExiting") > 0, 300);
            }
        }
    }
}
