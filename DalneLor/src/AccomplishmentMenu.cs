/*
 * Builds a menu of ten accomplishment entries, each an image element, with a check-box graphic
 * added only when saving is enabled and the player has earned that entry. Draw paints a
 * full-screen background, then the base menu, then two title lines. It then shows the two
 * description lines for the selected entry from text1 and text2. Last, it shows either the
 * disabled-save message or "ACCOMPLISHED!", both drawn at y 425.
 */
namespace DalneLor
{
    using Microsoft.Xna.Framework;
    using Microsoft.Xna.Framework.Graphics;
    using Microsoft.Xna.Framework.Input;
    using BelvoMex;
    using BelvoMex.Game2D;
    using BelvoMex.Menu;

    public class AccomplishmentMenu : Menu
    {
        /// <summary>
        /// Background texture stretched over fullScreenRectangle at the start of Draw, so
        /// everything else is drawn on top of it.
        /// </summary>
        Texture2D rustBak;
        /// <summary>
        /// text1 and text2 are two lines of one description and are indexed by selectedItem, so
        /// both need one entry per accomplishment, ten here.
        /// </summary>
        string[] text1 = new string[] { 
        "Defeat the boss on the",
        "Get every space gem on",
        "Get every space gem on",
        "Defeat the boss on",
        "Get two active drones",
        "Destroy an armada with at",
        "Destroy an armada with at",
        "Damage or destroy at least",
        "Clear all armadas in a level",
        "Beat the game without taking a single"
        };
        string[] text2 = new string[] {
            "'Insane' difficulty level",
            "a single level",
            "EVERY level",
            "any difficulty level",
            "at a time",
            "least 100% efficiency",
            "least 300% efficiency",
            "10 enemies in one hit",
            "without losing any health",
            "enemy or bomb hit (hazards don't count)"
            };

        public AccomplishmentMenu(CalnoNorGame game, bool[] accomplishment)
            : base(game)
        {
            rustBak = Game.Content.Load<Texture2D>("rustBak");
            // One checkbox object is shared by every check mark added in the loop.
            GameObj2D gameObj = new GameObj2D(game, "OptionsMenu\\CheckBox");
            Obj("Accomplishments\\accScreen");
            El(565, 196);
            // Ten entries; this count must match text1, text2 and the accomplishments array.
            for (int n = 0; n < 10; n++)
            {
                Obj("Accomplishments\\acc" + n, 1, 1, 1, 1);
                MenuEl(game, "cancelled");
                // With saving disabled no check marks are added, which matches Draw showing the
                // disabled message in their place.
                if (!calnoNor.player[0].saveGameDisabled)
                    if (calnoNor.player[0].accomplishments[n])
                    {
                        // setMasterTo on the next line uses the two newest elements, so this El
                        // call must directly follow the entry added by MenuEl.
                        El(gameObj, 0, 0);
                        // The check mark is fixed to the entry just added, at offset (356, 43).
                        el[els - 1].setMasterTo(el[els - 2], new Vector2(356, 43));
                    }
            }
            menuScrollType = MenuScrollType.upDown;
            origin = new Vector2(165, 360);
            menuOriginX = MenuOriginX.left;
            snd_menuClick = calnoNor.audioHandler.SetGameSound("menu");
        }

        public override void Draw(GameTime gameTime)
        {
            calnoNor.alphaBatch.Draw(rustBak, calnoNor.fullScreenRectangle, Color.White);
            base.Draw(gameTime);
            // X 640 + 227 = 867 puts every centered string of this menu right of screen center.
            centerString(calnoNor.gameFont[0], "I Accidentally... In Space", new Vector2(640 + 227, 245), Color.LightGreen);
            centerString(calnoNor.gameFont[0], "Episode 1 Accomplishments", new Vector2(640 + 227, 275), Color.LightGreen);
            if (calnoNor.player[0].saveGameDisabled)
            {
                string disabledMessage = "DISABLED ";
                // This test is always true inside the outer block, so the reason is always added.
                if (calnoNor.player[0].saveGameDisabled)
                    disabledMessage = disabledMessage + "- " + calnoNor.player[0].saveGameDisabledReason;
                // Both parts can be added, giving "DISABLED - reason - No Storage Device".
                if (calnoNor.storageHandler.Device == null)
                    disabledMessage = disabledMessage + "- No Storage Device";
                centerString(calnoNor.gameFont[0], disabledMessage, new Vector2(640 + 227, 425), Color.Red);
            }
            // selectedItem indexes the text arrays directly and must stay below 10.
            centerString(calnoNor.gameFont[0], text1[selectedItem], new Vector2(640 + 227, 335), Color.LightGreen);
            centerString(calnoNor.gameFont[0], text2[selectedItem], new Vector2(640 + 227, 365), Color.LightGreen);
            // This shares y 425 with the disabled message, but the two never show together because
            // they test saveGameDisabled the opposite way.
            if (!calnoNor.player[0].saveGameDisabled)
                if (calnoNor.player[0].accomplishments[selectedItem])
                    centerString(calnoNor.gameFont[0], "ACCOMPLISHED!", new Vector2(640 + 227, 425), Color.LightGreen);
        }
    }
}
