using Microsoft.Xna.Framework;
using BelvoMex;
using BelvoMex.Game2D;
using BelvoMex.Game2D.TopDown;

namespace Examples
{
    /// <summary>
    /// Hosts a TopDownLevel2D: player one's pad (arrow keys or left stick) walks the player that the
    /// level reads, and the level's wall tiles stop it.
    /// </summary>
    public class ExampleTopDown : CalnoNorGame2D
    {
        public TopDownLevel2D level;

        public ExampleTopDown() : base("BelvoMexTopDown", false)
        {
        }

        protected override void LoadContent()
        {
            base.LoadContent();

            // Player one joins on the keyboard's pad at once, as addFirstPlayerXBox does on a press.
            player[0].active = true;
            player[0].gpad = new Gpad(this, PlayerIndex.One);
            activePlayers = 1;

            // The level leaves its player to the host; it stands below the wall row (y 96 to 128).
            level = new TopDownLevel2D(this, null);
            level.playerObj = new GameObj2D(this, "WorldElements\\TopDownPlayer");
            level.player = new TopDownPlayer(this, level.playerObj);
            level.player.pos = new Vector2(120, 224);
            Components.Add(level);
            gameStateInfo.activeScene = level;
        }
    }
}
