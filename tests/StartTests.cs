/*
 * Drives a GameHarness from startup to the main menu and checks that player 0 is active, has a
 * storage device and has saving disabled. It then activates player 1 with its own pad and presses
 * Back, expecting the title screen to deactivate every player.
 */
using DalneLor;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace Tests
{
    public class StartTests
    {
        [Fact]
        public void LogoThenTitleThenMainMenu()
        {
            using (GameHarness h = new GameHarness())
            {
                MenuScreens menu = h.ToMainMenu();
                Assert.True(h.game.player[0].active);
                Assert.NotNull(h.game.storageHandler.Device);
                Assert.True(h.game.player[0].saveGameDisabled);

                // Back on the main menu returns to the title, where every player is signed out.
                h.game.player[1].gpad = new BelvoMex.Gpad(h.game, Microsoft.Xna.Framework.PlayerIndex.Two);
                h.game.player[1].active = true;
                h.Press(2, Keys.Back);
                h.StepUntil(() => h.ActiveScene is TitleScreen);
                Assert.All(h.game.player, p => Assert.False(p.active));
            }
        }
    }
}
