/*
 * Holds two pieces of shared game state: an exit flag and the active 2D scene.
 */
namespace BelvoMex
{
    public class GameStateInfo
    {
        public bool exitGame;
        public Scene2D activeScene;

        public GameStateInfo()
        {
        }
    }
}
