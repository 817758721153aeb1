/*
 * Shows the options screen over a full-screen rust background and keeps the audio, rumble and tips
 * settings in step with its controls. The constructor builds four setting rows and an
 * accomplishments button, then seeds each control from the current audio, gamepad and tips state.
 * Update reads the controls back on each call and writes out any changes before returning the base
 * menu's string result.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using BelvoMex;
using BelvoMex.Game2D;
using BelvoMex.Menu;

namespace DalneLor
{
    public class OptionsMenu : Menu
    {
        /// <summary>
        /// The game cast to IAISGame; it is used here only for its tipsDisabled flag.
        /// </summary>
        IAISGame IxDrake;

        Texture2D rustBak;

        public OptionsMenu(CalnoNorGame game, Player player)
            : base(game)
        {
            rustBak = Game.Content.Load<Texture2D>("rustBak");
            // This is a direct cast, so a game that does not implement IAISGame throws
            // InvalidCastException here.
            IxDrake = (IAISGame)game;

            //ITEMS FOR MOVING MENU
            //Menu in
            addMenuAnimation(MenuAnimationSet.MenuJmpInX, new Vector2(0f, 0f), new Vector2(0, 3), 1, 1);
            addMenuAnimation(MenuAnimationSet.MenuJmpOutX, new Vector2(0, 4), new Vector2(0, 7), 1, 1);
            // One slider object and one check box object are created and handed to every AddSlider
            // and AddCheckBox call below.
            GameObj2D slider = new GameObj2D(game, "OptionsMenu\\Slider");
            GameObj2D checkBox = new GameObj2D(game, "OptionsMenu\\CheckBox");

            //SOUND OPTIONS
            Obj("OptionsMenu\\music_volume", 1, 8, 1, 1);
            // Each MenuEl call adds a row in order, so music is menuElement[0], effects is 1,
            // rumble is 2 and tips is 3. The seeding block and Update both index by this order.
            MenuEl(game, "");
            AddSlider(game, slider, 0, 1, new Vector2(82, 55), new Vector2(294, 55));
            AddCheckBox(game, checkBox, new Vector2(17, 54)); //Music in

            Obj("OptionsMenu\\fx_volume", 1, 8, 1, 1);
            MenuEl(game, "");
            AddSlider(game, slider, 0, 1, new Vector2(82, 55), new Vector2(294, 55));
            AddCheckBox(game, checkBox, new Vector2(17, 54)); //Fx in

            //RUMBLE OPTIONS
            Obj("OptionsMenu\\rumble", 1, 8, 1, 1);
            MenuEl(game, "");

            AddCheckBox(game, checkBox, new Vector2(17, 15)); //Rumble in

            Obj("OptionsMenu\\tips", 1, 8, 1, 1);
            MenuEl(game, "");

            AddCheckBox(game, checkBox, new Vector2(17, 15));

            //CLOSE OPTION MENU
            addMenuAnimation(MenuAnimationSet.MenuJmpInX, new Vector2(0, 1), new Vector2(0, 5), 1, 3);
            addMenuAnimation(MenuAnimationSet.MenuJmpOutX, new Vector2(0, 0), new Vector2(0, 0), 1, 1);

            addMenuAnimation(MenuAnimationSet.MenuJmpOutKing, new Vector2(0, 6), new Vector2(0, 8), 1, 3);
            addMenuAnimation(MenuAnimationSet.MenuJmpInKing, new Vector2(0, 9), new Vector2(0, 14), 1, 2);

            //Options Buttons
            Obj("OptionsMenu\\optionsbutton-accomplishments", 1, 15, 1, 1); //Accomplishments
            MenuEl(game, "accomplishments");

            //Setting Up Initial Values
            menuElement[0].menuCheckBox.setValue(!calnoNor.audioHandler.musicDisabled);
            menuElement[0].menuSlider.setValueAbsolute(calnoNor.audioHandler.musicVolume);

            menuElement[1].menuCheckBox.setValue(!calnoNor.audioHandler.defaultDisabled);
            menuElement[1].menuSlider.setValueAbsolute(calnoNor.audioHandler.defaultVolume);

            menuElement[2].menuCheckBox.setValue(!calnoNor.player[0].gpad.rumbleDisabled);
            
            menuElement[3].menuCheckBox.setValue(!IxDrake.tipsDisabled);

            //SOUNDS SET UP
            snd_menuClick = calnoNor.audioHandler.SetGameSound("menu");
            snd_menuSelect = calnoNor.audioHandler.SetGameSound("menuselect");
            snd_menuToggle = calnoNor.audioHandler.SetGameSound("menutoggle");
        }
        /// <summary>
        /// Declared without override, so a caller that holds this object as a Menu reaches the base
        /// Update and skips this sync.
        /// </summary>
        public string Update(GameTime gameTime)
        {
            bool musicToggleChanged, musicVolumeChanged;
            bool musicIsOn = menuElement[0].menuCheckBox.getValue(out musicToggleChanged);
            float musicVolumeLevel = menuElement[0].menuSlider.getValue(out musicVolumeChanged);

            bool fxToggleChanged, fxVolumeChanged;
            bool fxIsOn = menuElement[1].menuCheckBox.getValue(out fxToggleChanged);
            float fxVolumeLevel = menuElement[1].menuSlider.getValue(out fxVolumeChanged);


            // Audio is pushed only when one of the four values changed on this call. Both channels
            // are sent together, with the toggles negated back into disabled flags.
            if (musicToggleChanged || musicVolumeChanged || fxToggleChanged || fxVolumeChanged)
                calnoNor.audioHandler.SetVolumeToUserLevels(!musicIsOn, !fxIsOn, musicVolumeLevel, fxVolumeLevel);

            bool ch;
            bool rumbleIsOn = menuElement[2].menuCheckBox.getValue(out ch);
            // The rumble flag is written only on a change.
            if (ch)
                calnoNor.player[0].gpad.rumbleDisabled = !rumbleIsOn;

            // The tips flag is written on every call, whether or not it changed.
            IxDrake.tipsDisabled = !menuElement[3].menuCheckBox.getValue(out ch);

            return base.Update(gameTime);
        }
        public override void Draw(GameTime gameTime)
        {
            // The background is drawn first so the base menu draws on top of it.
            calnoNor.alphaBatch.Draw(rustBak, calnoNor.fullScreenRectangle, Color.White);
            base.Draw(gameTime);
        }

    }
}
