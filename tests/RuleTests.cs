/*
 * Tests single classes of the game and its library with small, direct setups: storage, the
 * player's save rules, the high score list, pad input, enemy ship movement, level unlocking,
 * loading saved games and the main menu links. Most tests make a harness, step a few frames and
 * build the object under test by hand. They call private methods by reflection where needed. With
 * the harness's default argument a signed-in player is in trial mode, where saving reports Trial
 * Mode. Tests that need saves to work pass false or set Guide.SimulateTrialMode themselves.
 */
using System;
using System.IO;
using System.Reflection;
using BelvoMex;
using BelvoMex.Game2D;
using DalneLor;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Storage;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The rules that the game's jobs rest on, one class of the game or its library at a time.
    /// </summary>
    public class RuleTests
    {
        // *** StorageHandler

        [Fact]
        public void StorageHandlerWritesAndReadsBackAndWithoutAUsableDeviceReadsNullAndWritesNothing()
        {
            using (GameHarness h = new GameHarness())
            {
                h.ToMainMenu();
                StorageHandler sh = h.game.storageHandler;
                HighScoreList list = new HighScoreList();
                // The scores go in low first, yet the list keeps them sorted, so the copy read
                // back is 900, 500 and then eight zeros.
                list.Add(500, "Ann");
                list.Add(900, "Bob");
                Assert.True(sh.SaveGameData(h.game, "Rules", "Scores", list, null));
                // The container is named gameName + "-" + containername.
                Assert.True(File.Exists(Path.Combine(h.storage, "IAccidentallyEP1-Rules", "Scores")));
                HighScoreList back = (HighScoreList)sh.LoadGameData(h.game, "Rules", "Scores", typeof(HighScoreList), null);
                Assert.Equal(new[] { 900, 500, 0, 0, 0, 0, 0, 0, 0, 0 }, back.highScore);
                Assert.Equal("Bob", back.highScoreName[0]);
                // A file that was never written loads as null rather than throwing.
                Assert.Null(sh.LoadGameData(h.game, "Rules", "Missing", typeof(HighScoreList), null));
                // A save that can't be serialized reports failure and keeps the saved copy.
                Assert.False(sh.SaveGameData(h.game, "Rules", "Scores", new System.Collections.Generic.Dictionary<string, int>(), null));
                Assert.Equal(900, ((HighScoreList)sh.LoadGameData(h.game, "Rules", "Scores", typeof(HighScoreList), null)).highScore[0]);

                // Three ways of making storage unusable are each turned on, checked and turned
                // back off: storageDeviceEnabled cleared, storageDeclined set and a null Device.
                // Each lambda takes off, so calling it with true breaks storage and with false
                // restores it. Each must be restored before the next case runs, or two cases would
                // be tested at once. In every case a load reads null even for the file saved
                // above, and a save leaves no file.
                StorageDevice device = sh.Device;
                foreach (Action<bool> unusable in new Action<bool>[] {
                    off => sh.storageDeviceEnabled = !off, off => sh.storageDeclined = off, off => sh.Device = off ? null : device })
                {
                    unusable(true);
                    Assert.Null(sh.LoadGameData(h.game, "Rules", "Scores", typeof(HighScoreList), null));
                    sh.SaveGameData(h.game, "Rules", "Other", list, null);
                    Assert.False(File.Exists(Path.Combine(h.storage, "IAccidentallyEP1-Rules", "Other")));
                    unusable(false);
                }
            }
        }

        // *** Player

        [Fact]
        public void PlayerAllowsSavingOnlyToASignedInGamerInTheFullGame()
        {
            // In the default trial mode a signed-in gamer still has saving off, with reason Trial
            // Mode. setActiveGamer is called again after each change so the flag is worked out
            // afresh. With trial off saving is allowed, and with a null gamer the reason becomes
            // No Gamer Logged In.
            using (GameHarness h = new GameHarness())
            {
                h.Step(3);
                Player p = new Player(h.game);
                p.setGamer(Gamer.SignedInGamers[PlayerIndex.One]);
                p.setActiveGamer();
                Assert.True(p.saveGameDisabled);
                Assert.Equal("Trial Mode", p.saveGameDisabledReason);

                Guide.SimulateTrialMode = false;
                p.setActiveGamer();
                Assert.False(p.saveGameDisabled);
                p.setGamer(null);
                p.setActiveGamer();
                Assert.True(p.saveGameDisabled);
                Assert.Equal("No Gamer Logged In", p.saveGameDisabledReason);
            }
        }

        /// <summary>
        /// Builds an active player on the given pad with the pad-one gamer. nameAtGameStart is set
        /// last, after setActiveGamer, so the chosen start name is what Update compares the current
        /// gamer name against.
        /// </summary>
        static Player ActivePlayer(GameHarness h, PlayerIndex pad, string nameAtStart)
        {
            Player p = new Player(h.game);
            p.gpad = new Gpad(h.game, pad);
            p.active = true;
            p.setGamer(Gamer.SignedInGamers[PlayerIndex.One]);
            p.setActiveGamer();
            p.nameAtGameStart = nameAtStart;
            return p;
        }

        [Fact]
        public void PlayerUpdateDisablesSavingWhenTheGamerChangesOrLogsOutAndReenablesItWhenTheyComeBack()
        {
            using (GameHarness h = new GameHarness(false))
            {
                h.Step(3);
                // Each Update is given a frame of one sixtieth of a second starting at zero.
                GameTime t = new GameTime(TimeSpan.Zero, TimeSpan.FromSeconds(1 / 60.0));
                Player p = ActivePlayer(h, PlayerIndex.One, "Someone Else");
                p.Update(t);
                Assert.True(p.nameIsChanged);
                Assert.True(p.saveGameDisabled);
                Assert.Equal("Gamer Has Changed", p.saveGameDisabledReason);
                // The change stays latched; the first gamer back re-enables saving.
                p.nameAtGameStart = p.GamerName;
                p.Update(t);
                Assert.True(p.nameHasChanged);
                Assert.False(p.saveGameDisabled);

                // Nobody is signed in on pad two, so its player reads as logged out.
                p = ActivePlayer(h, PlayerIndex.Two, "Someone Else");
                p.Update(t);
                Assert.Equal("(Guest)", p.GamerName);
                Assert.Equal("Gamer Logged Out", p.saveGameDisabledReason);

                p = ActivePlayer(h, PlayerIndex.One, "Someone Else");
                // With allowSaveIfGamerHasChanged false the same change gives the reason Gamer Has
                // Been Changed instead of Gamer Has Changed.
                p.allowSaveIfGamerHasChanged = false;
                p.Update(t);
                Assert.Equal("Gamer Has Been Changed", p.saveGameDisabledReason);

                // Here the start name is (Guest) and saving is already off, with
                // allowSaveIfGamerLogsInLater set. Update turns saving back on and takes the
                // current gamer's name as nameAtGameStart.
                p = ActivePlayer(h, PlayerIndex.One, "(Guest)");
                p.saveGameDisabled = true;
                p.allowSaveIfGamerLogsInLater = true;
                p.Update(t);
                Assert.False(p.saveGameDisabled);
                Assert.Equal(p.GamerName, p.nameAtGameStart);

                // In trial the change is tracked but saving is left as it is.
                Guide.SimulateTrialMode = true;
                p = ActivePlayer(h, PlayerIndex.One, "Someone Else");
                p.Update(t);
                Assert.True(p.nameIsChanged);
                Assert.Equal("Trial Mode", p.saveGameDisabledReason);
            }
        }

        // *** HighScoreList

        [Fact]
        public void HighScoreListKeepsTenInOrderAndRefusesALowScoreAndARepeatOfAnEntryAbove()
        {
            // Ten adds from 1000 down to 100 fill the list. 550 goes between 600 and 500 and
            // pushes 100 off the end. 2000 goes to the top and drops 200, leaving 300 last. 250 is
            // below that last 300 and is refused. 900 under P9 repeats the P9 entry and is
            // refused, but 900 under another name is taken and placed after the existing 900, at
            // index 3.
            HighScoreList l = new HighScoreList();
            for (int i = 10; i >= 1; i--) { Assert.True(l.Add(i * 100, "P" + i)); }
            Assert.True(l.Add(550, "New"));
            Assert.Equal(new[] { 1000, 900, 800, 700, 600, 550, 500, 400, 300, 200 }, l.highScore);
            Assert.Equal(new[] { "P6", "New", "P5" }, l.highScoreName[4..7]);
            Assert.True(l.Add(2000, "Top"));
            Assert.Equal("Top", l.highScoreName[0]);
            Assert.Equal(300, l.highScore[9]);

            Assert.False(l.Add(250, "Low"));
            Assert.False(l.Add(900, "P9"));
            Assert.True(l.Add(900, "Other"));
            Assert.Equal(new[] { "P9", "Other" }, l.highScoreName[2..4]);
        }

        // *** Gpad

        [Fact]
        public void GpadMapsTheKeysOfPlayerOneToThePadFields()
        {
            // For player one the keyboard maps as follows. Space gives A and Select. Escape gives
            // B and Cancel. Enter gives Start, Select and Pause. Left with Up gives a thumbstick
            // of (-1, 1), so up is positive y. Z and C give full left and right triggers.
            using (GameHarness h = new GameHarness())
            {
                Gpad pad = new Gpad(h.game, PlayerIndex.One);
                GameHarness.Keys(Keys.Space);
                GpadState s = pad.GetState();
                Assert.Equal((ButtonState.Pressed, ButtonState.Pressed, ButtonState.Released), (s.A, s.Select, s.Pause));
                GameHarness.Keys(Keys.Escape);
                s = pad.GetState();
                Assert.Equal((ButtonState.Pressed, ButtonState.Pressed, ButtonState.Released), (s.B, s.Cancel, s.Select));
                GameHarness.Keys(Keys.Enter);
                s = pad.GetState();
                Assert.Equal((ButtonState.Pressed, ButtonState.Pressed, ButtonState.Pressed), (s.Start, s.Select, s.Pause));
                GameHarness.Keys(Keys.Left, Keys.Up, Keys.Z, Keys.C);
                s = pad.GetState();
                Assert.Equal(new Vector2(-1, 1), s.ThumbStickLeft);
                Assert.Equal((1f, 1f), (s.TriggerLeft, s.TriggerRight));
                // Only player one plays on the keyboard.
                Assert.Equal(Vector2.Zero, new Gpad(h.game, PlayerIndex.Two).GetState().ThumbStickLeft);
            }
        }

        /// <summary>
        /// A new Down is reported once, then None. After one quarter-second update it is still
        /// None. After a second one the repeat is due: a call with false as the first argument
        /// reports None, a call with true reports Down once and then None again. One more quarter
        /// second brings the next Down, so the first repeat waits two quarters and the next waits
        /// one.
        /// </summary>
        [Fact]
        public void GpadReportsAPressOnceRepeatsAHeldDirectionAfterTheDelayAndNeverAHeldSelect()
        {
            using (GameHarness h = new GameHarness())
            {
                Gpad pad = new Gpad(h.game, PlayerIndex.One);
                GameTime quarter = new GameTime(TimeSpan.Zero, TimeSpan.FromSeconds(0.25));
                GameHarness.Keys(Keys.Down);
                Assert.Equal(ButtonPress.Down, pad.MenuButtonPressed(true, false));
                Assert.Equal(ButtonPress.None, pad.MenuButtonPressed(true, false));
                pad.Update(h.game, quarter);
                Assert.Equal(ButtonPress.None, pad.MenuButtonPressed(true, false));
                pad.Update(h.game, quarter);
                Assert.Equal(ButtonPress.None, pad.MenuButtonPressed(false, false));
                Assert.Equal(ButtonPress.Down, pad.MenuButtonPressed(true, false));
                Assert.Equal(ButtonPress.None, pad.MenuButtonPressed(true, false));
                pad.Update(h.game, quarter);
                Assert.Equal(ButtonPress.Down, pad.MenuButtonPressed(true, false));

                // A Select still held from the screen before counts only after it is let go, and
                // a held Select never repeats.
                GameHarness.Keys(Keys.Space);
                pad.startInitialButtonDelay(ButtonPress.Select);
                pad.Update(h.game, quarter);
                pad.Update(h.game, quarter);
                Assert.Equal(ButtonPress.None, pad.MenuButtonPressed(true, false));
                GameHarness.Keys();
                Assert.Equal(ButtonPress.None, pad.MenuButtonPressed(true, false));
                GameHarness.Keys(Keys.Space);
                Assert.Equal(ButtonPress.Select, pad.MenuButtonPressed(true, false));

                // Let go before any menu read it, the delayed Select is new again.
                GameHarness.Keys();
                pad.startInitialButtonDelay(ButtonPress.Select);
                // Only one quarter update runs here, with the key up. Space pressed afterwards is
                // reported as Select at once.
                pad.Update(h.game, quarter);
                GameHarness.Keys(Keys.Space);
                Assert.Equal(ButtonPress.Select, pad.MenuButtonPressed(true, false));
            }
        }

        // *** EnemyShip and its kinds

        [Fact]
        public void PatrollerLoopsItsSquareAndZigZagHoversThenDivesAndComesBack()
        {
            // The patroller moves 0.5 per update. 96 updates cover one 48-pixel side, going right,
            // then down as y grows, then left, then up back to (100, 200). Update 385 starts the
            // next loop at x 100.5.
            using (GameHarness h = new GameHarness())
            {
                h.Step(3);
                Ship_Patroller p = new Ship_Patroller(h.game, new GameObj2D(h.game, "Ships\\ani_ship_patroller", 8, 1, 0, 5), new Vector2(100, 200), 1, new Random(1));
                foreach (Vector2 corner in new[] { new Vector2(148, 200), new Vector2(148, 248), new Vector2(100, 248), new Vector2(100, 200) })
                {
                    for (int i = 0; i < 96; i++) { p.Update(); }
                    Assert.Equal(corner, p.pos);
                }
                p.Update();
                Assert.Equal(new Vector2(100.5f, 200), p.pos);

                Ship_ZigZag z = new Ship_ZigZag(h.game, new GameObj2D(h.game, "Ships\\ani_ship_zigzag", 17, 1, 0, 3), new Vector2(100, 200), 1, new Random(1));
                int updates = 0;
                // Loops until moveSetNum leaves 0, with a limit of 4 * 384 + 1 updates. If the set
                // never changes, the loop ends and the assert below fails instead of the test
                // hanging.
                while (z.moveSetNum == 0 && updates++ < 4 * 384 + 1) { z.Update(); }
                Assert.Equal(1, z.moveSetNum);
                for (int i = 0; i < 767; i++) { z.Update(); }
                // After 767 more updates the ship is 768 below its start, at y 968. 401 updates
                // after that bring it back to (100, 200), and one more puts it back in move set 0.
                Assert.Equal(new Vector2(100, 968), z.pos);
                for (int i = 0; i < 401; i++) { z.Update(); }
                Assert.Equal(new Vector2(100, 200), z.pos);
                z.Update();
                Assert.Equal(0, z.moveSetNum);
            }
        }

        [Fact]
        public void HomerHeadsForTheTargetAndAShipShotDownExplodesThenHides()
        {
            using (GameHarness h = new GameHarness())
            {
                h.Step(3);
                GameObj2D obj = new GameObj2D(h.game, "Ships\\ani_ship_homer", 17, 1, 0, 1);
                obj.objOnDestroy = new GameObj2D(h.game, "Ships\\ani_ship_patroller", 8, 1, 1, 0);
                Ship_Homer s = new Ship_Homer(h.game, obj, new Vector2(100, 0), 1, new Random(1));
                // The target is 110 plus the sprite's half width, which makes x 110 the spot the
                // homer heads for. One update moves it 1.5, from 100 to 101.5. Ten more would
                // reach 116.5, but it stops on 110. A target one lower takes it to 109.
                float target = 110 + obj.halfSize.X;
                s.Update(target);
                Assert.Equal(101.5f, s.pos.X);
                for (int i = 0; i < 10; i++) { s.Update(target); }
                Assert.Equal(110f, s.pos.X);
                s.Update(target - 1);
                Assert.Equal(109f, s.pos.X);

                // The first 60 leaves the ship alive. The second brings health to 0, starts
                // destroying and swaps gameObj2D for objOnDestroy. While destroying it no longer
                // follows the target, staying at 109, and within 100 updates it ends destroyed,
                // hidden and disabled.
                s.damage(60);
                Assert.False(s.destroying);
                s.damage(60);
                Assert.Equal(0f, s.health);
                Assert.True(s.destroying);
                Assert.Same(obj.objOnDestroy, s.gameObj2D);
                for (int i = 0; i < 100 && !s.destroyed; i++) { s.Update(target + 50); }
                Assert.Equal(109f, s.pos.X);
                Assert.True(s.destroyed);
                Assert.False(s.Visible);
                Assert.False(s.Enabled);
            }
        }

        // *** PlayGame

        static void Beat(PlayGame pg, params int[] levels)
        {
            // Calls the private UpdateUnlockedLevels once for each level number, in the order
            // given.
            MethodInfo m = typeof(PlayGame).GetMethod("UpdateUnlockedLevels", BindingFlags.Instance | BindingFlags.NonPublic);
            foreach (int level in levels) { m.Invoke(pg, new object[] { level }); }
        }

        /// <summary>
        /// PlayGame built with false, -1 and 7 is a practice game. Each beaten level is marked in
        /// levelHasBeenBeaten, and beating 3 twice changes nothing. Unlocks then go as follows:
        /// after 1 to 3 only entry 0 is set. Beating 9 changes nothing. Beating 4 adds entry 1, 5
        /// and 6 add entry 2, and 7 and 8 add entry 3. Outside practice, with fresh settings,
        /// beating 9 and 5 sets only entry 3, and beating 7 then adds entries 0 and 1.
        /// </summary>
        [Fact]
        public void BeatenLevelsUnlockByCountAndLevelsSixToNineOfAMissionUnlockTheirOwn()
        {
            using (GameHarness h = new GameHarness())
            {
                h.ToMainMenu();
                PlayGame pg = new PlayGame(h.game, false, -1, 7);
                Assert.True(pg.isPracticeLevel);
                SavablePlayerSettings s = h.game.savablePlayerSettings = new SavablePlayerSettings();
                Beat(pg, 1, 2, 3, 3);
                Assert.Equal(new[] { true, true, true, false }, s.levelHasBeenBeaten[..4]);
                Assert.Equal(new[] { true, false, false, false }, s.levelUnlocked);
                Beat(pg, 9);
                Assert.Equal(new[] { true, false, false, false }, s.levelUnlocked);
                Beat(pg, 4);
                Assert.Equal(new[] { true, true, false, false }, s.levelUnlocked);
                Beat(pg, 5, 6);
                Assert.Equal(new[] { true, true, true, false }, s.levelUnlocked);
                Beat(pg, 7, 8);
                Assert.Equal(new[] { true, true, true, true }, s.levelUnlocked);

                s = h.game.savablePlayerSettings = new SavablePlayerSettings();
                pg.isPracticeLevel = false;
                Beat(pg, 9, 5);
                Assert.Equal(new[] { false, false, false, true }, s.levelUnlocked);
                Beat(pg, 7);
                Assert.Equal(new[] { true, true, false, true }, s.levelUnlocked);
                pg.Dispose();
            }
        }

        // *** IAISGame

        [Fact]
        public void LoadPlayerGamesMovesStoredLevelsOneToThreeUpByThreeAndLoadsNothingWhileSavingIsOff()
        {
            // With nothing stored, loadPlayerGames leaves five zero levels. A stored {1, 3, 4, 10,
            // 0} loads as {4, 6, 4, 10, 0}: the 1 and 3 gain 3 while 4, 10 and 0 stay as they are,
            // and scores come through unchanged. With saving off it loads nothing, so the field
            // the test cleared stays null.
            using (GameHarness h = new GameHarness(false))
            {
                h.ToMainMenu();
                IAISGame g = h.game;
                Assert.False(g.player[0].saveGameDisabled);
                g.loadPlayerGames();
                Assert.Equal(new int[5], g.savablePlayerGames.level);

                SavablePlayerGames saved = new SavablePlayerGames();
                saved.level = new[] { 1, 3, 4, 10, 0 };
                saved.score[1] = 777;
                g.storageHandler.SaveGameData(g, g.player[0].GamerName, "SavedGames", saved, null);
                g.loadPlayerGames();
                Assert.Equal(new[] { 4, 6, 4, 10, 0 }, g.savablePlayerGames.level);
                Assert.Equal(777, g.savablePlayerGames.score[1]);

                g.savablePlayerGames = null;
                g.player[0].saveGameDisabled = true;
                g.loadPlayerGames();
                Assert.Null(g.savablePlayerGames);
            }
        }

        // *** MenuScreens

        [Fact]
        public void MainMenuLinksLeadBackToTheMainMenuAndClearPracticeBeforeAMission()
        {
            // Touch -45 opens the difficulty menu and sets isPracticeLevel, and -33 goes back to
            // the main menu and clears it. -22 opens the docs menu and -33 returns again.
            // ChooseDifficulty with -20 and -12 then starts a game that is not practice, with
            // player diff 4.
            using (GameHarness h = new GameHarness())
            {
                MenuScreens menu = h.ToMainMenu();
                GameHarness.Touch(menu.currentMenu, -45);
                h.MenuUp<DifficultyMenu>();
                Assert.True(menu.isPracticeLevel);
                GameHarness.Touch(menu.currentMenu, -33);
                h.MenuUp<MainMenu>();
                Assert.False(menu.isPracticeLevel);
                GameHarness.Touch(menu.currentMenu, -22);
                h.MenuUp<DocsMenu>();
                GameHarness.Touch(menu.currentMenu, -33);
                h.MenuUp<MainMenu>();

                h.ChooseDifficulty(menu, -20, -12);
                PlayGame pg = h.LevelUp();
                Assert.False(pg.isPracticeLevel);
                Assert.Equal(4, h.game.player[0].diff);
            }
        }
    }
}
