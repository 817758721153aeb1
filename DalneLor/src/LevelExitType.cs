/*
 * Lists the five ways a level can end. IAISGame records a high score only after EndGame.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Storage;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Design;
using BelvoMex;

namespace DalneLor
{
    public enum LevelExitType
    {
        NextLevel,
        SaveAndExit,
        EndGame,
        RestartLevel,
        BackToPracticeMenu
    }
}
