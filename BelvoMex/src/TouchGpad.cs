/*
 * Builds a pad state from the touch panel on each GetState call. A touch right of x = 600 presses
 * Select; the left side acts as a drag stick anchored where a touch first lands, with a 50-pixel
 * dead zone. The anchor is kept between calls in isTouched and startPos and is cleared on a call
 * with no left-side touch.
 */
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input.Touch;

namespace BelvoMex
{
    public class TouchGpad : Gpad
    {    
    	bool isTouched;
    	Vector2 startPos;
    	ButtonState buttonA, buttonB, buttonC;
        
        public TouchGpad(CalnoNorGame game, PlayerIndex pi)
        	: base(game, pi)
        {
        }
        
        public override void Reset()
        {
        	ReleaseButtonsOnly();
        	
        	isTouched = false;
        	startPos = Vector2.Zero;
        }
		
		private void ReleaseButtonsOnly()
		{
			buttonA = ButtonState.Released;
			buttonB = ButtonState.Released;
			buttonC = ButtonState.Released;
		}
		
		
        public override void Update(CalnoNorGame calnonor, GameTime gameTime)
        {
        	base.Update(calnonor, gameTime);
        }
        
        
        
        public override GpadState GetState()
        {
        	GpadState gpadState = new GpadState();
        	
        	// The state returned is new on each call, so buttons and stick start released and
        	// centred.
        	ReleaseButtonsOnly();
        	
        	TouchCollection tc = TouchPanel.GetState();
        	bool leftSideTouched = false;
        	TouchLocation tl = new TouchLocation();
        	// Checks run in order for each touch, so a horizontal drag past 50 wins over a
        	// vertical one: anchor (200,300) with a touch at (280,200) gives stick X = 1 only.
        	foreach(TouchLocation t in tc)
        	{
	        	// Any left-side touch keeps the drag going from its anchor.
	        	if(t.Position.X <= 600) leftSideTouched = true;
	        	if(t.Position.X > 600)
	        	{
		        	gpadState.Select = ButtonState.Pressed;
	        	}
				else if(!isTouched)
				{
					leftSideTouched = true;
					// The touch that sets the anchor moves the stick no further on that call.
					tl = t;
				}
				else if(t.Position.X < startPos.X -50)
				{
					gpadState.ThumbStickLeft.X = -1f;
				}
				else if(t.Position.X > startPos.X +50)
				{
					gpadState.ThumbStickLeft.X  = 1f;
				}
				else if(t.Position.Y < startPos.Y-50)
				{
					// Screen Y grows downward, so dragging up gives a positive stick Y.
					gpadState.ThumbStickLeft.Y = 1f;
				}
				else if(t.Position.Y > startPos.Y+50)
				{
					gpadState.ThumbStickLeft.Y = -1f;
				}
        	}
        	
        	if(leftSideTouched)
        	{
		        if(!isTouched)
				{
					//ignore one touch and have 2 taps since menu tap on same screen selects menu action
					isTouched = true;
					startPos = tl.Position;
				}
        	}
			else
			{
				// isTouched is cleared on a frame with no left-side touch, so the next one
				// re-anchors the drag.
				isTouched = false;
			}
			
			return gpadState;
        }
    }
}
