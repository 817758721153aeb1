using BelvoMex.Game2D.TopDown;
using Examples;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Steps the example's two hosts frame by frame, as the example program joins them.
    /// </summary>
    public class ExampleTests
    {
        [Fact]
        public void TopDownPlayerWalkingUpIsStoppedByTheWallTiles()
        {
            using (ExampleTopDown game = new ExampleTopDown())
            {
                game.IsFixedTimeStep = false;
                GameHarness.Keys(Keys.Up);
                for (int i = 0; i < 60; i++) { game.RunOneFrame(); }
                GameHarness.Keys();

                // From y 224 at up to 5 a frame it would pass the wall row (y 96 to 128) well within
                // 60 frames; rockThePhysics holds it just below the row, on its own column.
                TopDownPlayer player = game.level.player;
                Assert.InRange(player.pos.Y, 128f, 133f);
                Assert.Equal(120f, player.pos.X);
            }
        }

        [Fact]
        public void Level3DPlacesElementsAndMovesThemUnderTheCamera()
        {
            using (Example3D game = new Example3D())
            {
                game.IsFixedTimeStep = false;
                game.RunOneFrame();
                ExampleLevel3D level = game.level;
                Assert.Equal(3, level.els);
                Vector3 from = level.el[1].pos;

                level.cam.lookTo = new Vector3(0, 2, 0);
                for (int i = 0; i < 8; i++) { game.RunOneFrame(); }

                // The moving cube steps 1/8 a frame along its path; the turned one stays put.
                Assert.Equal(from + new Vector3(1, 0, 0), level.el[1].pos);
                Assert.Equal(new Vector3(-6, 0, 0), level.el[0].pos);
                // The camera gave the game's effect its view, and the emitter drawn through it has
                // live particles (its Draw marks it destroyed once none is left).
                Assert.Equal(Matrix.CreateLookAt(new Vector3(0, 12, 20), new Vector3(0, 2, 0), Vector3.Up), game.effect.View);
                Assert.False(level.el[2].particleEmitter[0].destroyed);
            }
        }
    }
}
