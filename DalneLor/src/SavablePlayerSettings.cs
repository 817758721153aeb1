/*
 * Holds player preferences and progress as public fields. The constructor sets the defaults: every
 * disabled flag false and both volumes at full (1).
 */
namespace DalneLor
{
    public class SavablePlayerSettings
    {
        public bool rumbleDisabled;
        public bool soundDisabled;
        public bool musicDisabled;
        public bool tipsDisabled;
        public bool visualizationsDisabled;
        public float soundVolume;
        public float musicVolume;
        public bool[] accomplishments;
        public bool[] levelHasBeenBeaten;
        public bool[] levelUnlocked;

        public SavablePlayerSettings()
        {
            rumbleDisabled  = false;
            soundDisabled = false;
            musicDisabled = false;
            tipsDisabled = false;
            visualizationsDisabled = false;
            soundVolume = 1;
            musicVolume = 1;
            accomplishments = new bool[10];
            levelHasBeenBeaten = new bool[10];
            // The arrays have fixed sizes of ten, ten and four slots, all false by default, and
            // indexing past them throws.
            levelUnlocked = new bool[4];
        }
    }
}
