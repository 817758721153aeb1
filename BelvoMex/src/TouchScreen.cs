/*
 * An empty class holding only a parameterless constructor, with no state or behaviour.
 */
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace BelvoMex
{
	public class TouchScreen {
		public TouchScreen() {
		}
	}
}
