/*
 * A top-down play level on a 32 by 32 grid that loads a wall-tile object and places four elements
 * of it from the coordinate pairs given. Each frame, Update reads the first player's pad, moves
 * the player on that state, resolves the player against the level's elements and only then runs
 * the base level update. Draw draws the player before the base level draw.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace BelvoMex.Game2D.TopDown
{
    public class TopDownLevel2D : PlayLevel2D
    {
		public GameObj2D playerObj;
		public TopDownPlayer player;
		private GpadState gps;
		
		public TopDownLevel2D(CalnoNorGame2D game, LoadScreen loadScreen) : base(game, loadScreen)
		{
			gridSize = new Vector2(32f, 32f);
			Obj("WorldElements\\WallTile");
			// The array is read as four X,Y pairs: (3,3), (4,3), (5,3) and (6,3), all using the
			// object loaded just above.
			El(new int[8]{3,3, 4,3, 5,3, 6,3});
			
		}
		
		public override void Update(GameTime gameTime)
		{
			gps = calnoNor.player[0].gpad.GetState();
			
			player.Update(gps);
			
			// Collisions run after the player has moved on this frame's input and before the base
			// update, so the base update sees the resolved player.
			HandleCollisions();
			
			base.Update(gameTime);
		}
		
		public virtual void HandleCollisions()
		{
			player.rockThePhysics(el, els);
		}
		
		public override void Draw(GameTime gameTime)
		{
			player.Draw(cam);
			
			base.Draw(gameTime);
		}
	}
}
