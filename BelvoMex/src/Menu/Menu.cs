/*
 * A menu built on a play level: MenuEl adds elements, AddCheckBox and AddSlider attach a control
 * to the latest element, and addMenuAnimation sets the animation sets that MenuEl copies in. The
 * first Update lays the elements out in a column around the origin and starts their animations.
 * Later Updates move the selection on pad input, toggle or slide controls, or start the chosen or
 * cancel animations; once those finish, Update returns the element's retval or "cancelled", and an
 * empty string meanwhile. Scrolling eases the selected element into view, and nothing is drawn
 * before layout.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using BelvoMex.Game2D;

namespace BelvoMex.Menu
{   
    public class Menu : PlayLevel2D   
    {
    	//Position & Spacing
        public MenuPosition menuPosition;
        public MenuOriginX menuOriginX;
        public MenuOriginY menuOriginY;
        public MenuSpacing menuSpacing;
        public float maxMenuHeight;
        public float minMenuSpacing;
        public float maxMenuSpacing;
        public Vector2 origin;
        //Scrolling
        public MenuScrollType menuScrollType;
        public Vector2 menuScrollYBoundary;
        
        //Animation
        protected bool itemIsSelected;
        protected bool menuIsCancelled;
        private float menuSpace;
        public AnimationFrameSet[] animationFrameSet;
        public List<MenuElement> menuElement;
        public string selectedRetVal;
        public int defaultSelectedItem;
        public int selectedItem;
        private bool menufinalized;
        
        //Sounds
        protected int snd_menuClick, snd_menuSelect, snd_menuToggle;
        
        public Menu(CalnoNorGame game, Vector2 origin) : base(game, null)
        {
        	this.origin = origin;
        	Initialize();
        }
        
        public Menu(CalnoNorGame game) : base(game, null)
        {
        	// Without an origin the menu anchors on the centre of a 1280 by 720 area.
        	origin = new Vector2(1280f/2f, 720f/2f);
        	Initialize();
        }
        
        public void Initialize()
        {
        	// A Select or Cancel still held when the menu is built is handed to the pad's
        	// startInitialButtonDelay before any menu input is read.
        	GpadState gps = calnoNor.player[0].gpad.GetState();
            if (gps.Select == ButtonState.Pressed)
            	calnoNor.player[0].gpad.startInitialButtonDelay(ButtonPress.Select);
            if (gps.Cancel == ButtonState.Pressed)
            	calnoNor.player[0].gpad.startInitialButtonDelay(ButtonPress.Cancel);
            
            
			fadeInAlpha = 0f;
			fadeInSpeed = 0f;
			
			menuOriginX = MenuOriginX.center;
			menuOriginY = MenuOriginY.center;
			
			menuSpacing = MenuSpacing.staticSpaced;
			menuPosition = MenuPosition.relative;
			maxMenuHeight = 0f;
			maxMenuSpacing = 10;
			minMenuSpacing = 10;
			
			menuScrollType = MenuScrollType.screenBoundary;
			
			// X is the top scroll limit and Y the bottom, each 100 in from the edges of a 720-high
			// area.
			menuScrollYBoundary = new Vector2(100, 720-100);
			
			menuElement = new List<MenuElement>();
			
			// Every set starts as a one-frame placeholder; addMenuAnimation replaces entries, and
			// must be called before MenuEl, since MenuEl copies the sets when each element is
			// added.
			animationFrameSet = new AnimationFrameSet[(int)MenuAnimationSet.total];
			for(MenuAnimationSet mas = MenuAnimationSet.spawn; mas < MenuAnimationSet.total; mas++)
				animationFrameSet[(int)mas] = new AnimationFrameSet(Vector2.Zero, Vector2.Zero, 1, 1);
			
			selectedItem = 0;
			menufinalized = false;
			
			// Sound ids of -1 are passed as they are to PlayGameSound.
			snd_menuClick = -1;
			snd_menuSelect = -1;
			snd_menuToggle = -1;
        }
        
       	public virtual void FinalizeMenu()
        {
        	// Menu width comes from the first element alone; an empty menu throws here.
        	Vector2 menuSize = new Vector2(menuElement[0].gameObj2D.size.X, 0f);
        	if(menuSpacing == MenuSpacing.absolute)
        	{
        		// With absolute spacing the elements keep their given positions, and the height
        		// runs to the bottom of the last one.
        		menuSize.Y = menuElement[menuElement.Count-1].pos.Y + menuElement[menuElement.Count-1].gameObj2D.size.Y;
        	}
        	else
        	{
        	
		        float height = 0f;
		      	float space = 0f;
		        foreach(GameElement2D el in menuElement)
		        {
		        	height += el.gameObj2D.size.Y;
		        }
		        if(menuSpacing == MenuSpacing.staticSpaced)
		        {
		        	// Static spacing: three 40-high elements with spacing 10 give height 120,
		        	// space 20, a menu height of 140 and Y positions 0, 50 and 100.
		        	menuSpace = minMenuSpacing;
		        	space = menuSpace * (menuElement.Count-1);
		        }
		        else if(menuSpacing == MenuSpacing.dynamicSpaced)
		        {
		        	// Dynamic spacing spreads the leftover height evenly: maxMenuHeight 200 with
		        	// three 40-high elements leaves 80, giving a gap of 40. If the elements are
		        	// taller than the maximum, the gap is 0 and the menu height is just their
		        	// total.
		        	if(height > maxMenuHeight)
		        	{
		        		menuSpace = 0f;
		        	}
		       		else
		       		{
		       			space = maxMenuHeight - height;
		        		menuSpace = space/(menuElement.Count-1);
		        	}
		        } 
		        
		       	float posAcc = 0f;
		        foreach(GameElement2D el in menuElement)
		        {
		        	// Only Y is rewritten, stacking the elements from 0 downward; X stays as each
		        	// element was given.
		        	el.pos.Y = posAcc;
		        	posAcc += el.gameObj2D.size.Y + menuSpace;
		        }
		        menuSize.Y = height + space;
	        }
	        
	        if(menuPosition == MenuPosition.absolute)
	        {
	        	// Absolute positioning is allowed only with absolute spacing; any other pairing
	        	// throws.
	        	if(menuSpacing != MenuSpacing.absolute)
				throw new Exception("BELVOMEX EXCEPTION - MenuPosition.Absolute must use MenuSpacing.Absolute");
	        }
	            
        	else if(menuPosition == MenuPosition.relative)
        	{
        	
	        	Vector2 posOffset = Vector2.Zero;
	        	switch(menuOriginX)
				{
					case MenuOriginX.center:
					// Centred on origin (640,360), a 200 by 140 menu gets an offset of (540,290).
					posOffset.X = origin.X - menuSize.X/2f;
				break;
					
					case MenuOriginX.left:
					posOffset.X = origin.X;
				break;
					
					case MenuOriginX.right:
					posOffset.X = origin.X - menuSize.X;
				break;
				}
				
				switch(menuOriginY)
				{	
					case MenuOriginY.center:
					posOffset.Y = origin.Y - menuSize.Y/2f;
				break;
					
					case MenuOriginY.top:
					posOffset.Y = origin.Y;
				break;
					
					case MenuOriginY.bottom:
					posOffset.Y = origin.Y - menuSize.Y;
				break;
				}
				
				foreach(GameElement2D el in menuElement)
				{
					el.pos += posOffset;
				}
			}
			
			// Each element starts its finalize animation and records its laid-out position; the
			// selected one is then switched to the select set instead.
			foreach(MenuElement me in menuElement)
			{
				me.setAnimationFrameSet((int)MenuAnimationSet.finalize);
				me.startpos = me.pos;
			}
			menuElement[selectedItem].setAnimationFrameSet((int)MenuAnimationSet.select);
			menufinalized = true;
        	
        }
        
        public virtual string Update(GameTime gameTime)
        {
        	selectedRetVal = "";
        	
        	// The first Update only lays out the menu and returns an empty string; there is no
        	// input, scrolling or base update on that frame.
        	if(!menufinalized)
        	{
        		FinalizeMenu();
        	}
        	else
        	{
	        	if(itemIsSelected)
	        	{
	        		// Once an item is chosen, input is no longer read; its retval is returned only
	        		// after its chosen animation ends, and on every Update after that.
	        		if(menuElement[selectedItem].animationDone)
	        			selectedRetVal = menuElement[selectedItem].retval;
	        	}
	        	else if(menuIsCancelled)
	        	{
	        		// Cancelling waits only on the first element's dismiss animation.
	        		if(menuElement[0].animationDone)
	        			selectedRetVal = "cancelled";
	        	}
	        	else
	        	{
	        		
		        	ButtonPress bp = calnoNor.player[0].gpad.MenuButtonPressed(true, false);
		        	
		        	//MOVING UP
		        	if(bp == ButtonPress.Up  && selectedItem > 0)
		        	{
		        		menuElement[selectedItem].setAnimationFrameSet((int)MenuAnimationSet.deselect);
		        		selectedItem--;
		        		menuElement[selectedItem].setAnimationFrameSet((int)MenuAnimationSet.select);
		        		calnoNor.audioHandler.PlayGameSound(snd_menuClick);
		        	}
		        	
		        	//MOVING DOWN
		        	else if(bp == ButtonPress.Down && selectedItem < menuElement.Count-1)
		        	{
		        		menuElement[selectedItem].setAnimationFrameSet((int)MenuAnimationSet.deselect);
		        		selectedItem++;
		        		menuElement[selectedItem].setAnimationFrameSet((int)MenuAnimationSet.select);
		        		calnoNor.audioHandler.PlayGameSound(snd_menuClick);
		        	}
		        	
		        	//MOVING LEFT (sliders)
		        	else if(bp == ButtonPress.Left && menuElement[selectedItem].menuSlider != null)
		        	{
		        		menuElement[selectedItem].menuSlider.decreaseValue();
		        	}
		        	
		        	//MOVING RIGHT (sliders)
		        	else if(bp == ButtonPress.Right && menuElement[selectedItem].menuSlider != null)
		        	{
		        		menuElement[selectedItem].menuSlider.increaseValue();
		        	}
		        	
		        	//SELECTING A MENU ELEMENT
		        	else if(bp == ButtonPress.Select)
		        	{
		        		// A checkbox toggles in place and the menu stays open; any other element
		        		// ends the menu.
		        		if(menuElement[selectedItem].menuCheckBox != null)
		        		{
		        			menuElement[selectedItem].menuCheckBox.toggleValue();	        		
		        			calnoNor.audioHandler.PlayGameSound(snd_menuToggle);
		        		}
		        		else
		        		{
		        			itemIsSelected = true;
		        			for(int i = 0; i < menuElement.Count; i++)
		        			{
		        				if(i == selectedItem)
		        					menuElement[i].setAnimationFrameSet((int)MenuAnimationSet.chosen);
		        				else
		        					menuElement[i].setAnimationFrameSet((int)MenuAnimationSet.dismissed);
		        			}
		        			calnoNor.audioHandler.PlayGameSound(snd_menuSelect);
		        		}
		        	}
		       	
		        	//CANCELING
		        	else if(bp == ButtonPress.Cancel)
		        	{
		        		menuIsCancelled = true;
		        		for(int i = 0; i < menuElement.Count; i++)
		        			menuElement[i].setAnimationFrameSet((int)MenuAnimationSet.dismissed);
		        	}
	           }
	            
	            //MOVING THE MENU
	            HandleMenuScrolling();
	            
	            base.Update(gameTime);
	            
	        }
	        return selectedRetVal;
        }
        
        public virtual void HandleMenuScrolling()
        {
        	float posOffset = 0f;
        	switch(menuScrollType)
        	{
        		case MenuScrollType.screenBoundary:
        			// Screen-boundary scrolling moves half the overshoot each frame: a selected
        			// top at 60 against a boundary of 100 shifts the menu down by 20, then by 10,
        			// and so on.
        			if(menuElement[selectedItem].pos.Y < menuScrollYBoundary.X)
        			{	
        				posOffset = -(menuElement[selectedItem].pos.Y - menuScrollYBoundary.X)*.5f; 
        			}
        			else if(menuElement[selectedItem].pos.Y + menuElement[selectedItem].gameObj2D.size.Y > menuScrollYBoundary.Y)
        			{	
        				posOffset =  ((menuScrollYBoundary.Y) - (menuElement[selectedItem].pos.Y + menuElement[selectedItem].gameObj2D.size.Y) )*.5f;
        				
        			}
        		break;
        		
        		case MenuScrollType.selectedInCenter:
        			// Each frame the menu moves half the remaining distance toward placing the
        			// selected element's centre on the origin's Y.
        			if(menuElement[selectedItem].pos.Y != origin.Y - (menuElement[selectedItem].gameObj2D.size.Y * .5f))
        			{
        				posOffset =  (origin.Y - (menuElement[selectedItem].gameObj2D.size.Y * .5f) - menuElement[selectedItem].pos.Y)*.5f;
        			}
        		break;
        	}
        	
       		// The same offset goes to every element and to each queued moveto target, so moves
       		// still in progress keep their place relative to the scrolled menu.
       		if(menuScrollType != MenuScrollType.none && posOffset != 0f)
       		{
       			for(int i = 0; i < menuElement.Count; i++)
       			{
       				menuElement[i].pos.Y += posOffset;
       				
        			if(menuElement[i].moveto.Count > 0)
        			{
        				for(int j = 0; j < menuElement[i].moveto.Count; j++)
        				{
        					menuElement[i].moveto[j] += new Vector2(0f, posOffset);
        				}
        			}
        		}
       		}
        }
        
		public void MenuEl(CalnoNorGame game, String retval)
		{
			
			// Uses the object loaded most recently, at position zero.
			MenuEl(game, obj[objs-1], Vector2.Zero, retval);
		}

		public void MenuEl(CalnoNorGame game, GameObj2D gameObj2D, Vector2 pos, String retval)
		{
			// The element is registered with the level through El and also kept in menuElement;
			// the cast relies on el[els-1] being the element El just added.
			El(new MenuElement(game, gameObj2D, pos, retval), (int)pos.X, (int)pos.Y);
			menuElement.Add((MenuElement)el[els-1]);
			
			// Sets are copied in enum order, so each element's set index matches the
			// MenuAnimationSet value later passed to setAnimationFrameSet.
			for(MenuAnimationSet mas = MenuAnimationSet.spawn; mas < MenuAnimationSet.total; mas++)
				el[els-1].addAnimationFrameSet(animationFrameSet[(int)mas].startFrame, animationFrameSet[(int)mas].endFrame, 
											    animationFrameSet[(int)mas].animReps, animationFrameSet[(int)mas].animFrameSkip);
			
		}
		
		public void AddCheckBox(CalnoNorGame game, GameObj2D gameObj2D, Vector2 checkBoxPos)
		{
			// The checkbox belongs to the last element added, so it must follow that element's
			// MenuEl call; AddSlider works the same way.
			El(new MenuCheckBox(game, gameObj2D, menuElement[menuElement.Count-1], checkBoxPos), 0, 0);
			menuElement[menuElement.Count-1].AddCheckBox((MenuCheckBox)el[els-1]);
		}
		
		public void AddSlider(CalnoNorGame game, GameObj2D gameObj2D, float minValue, float maxValue, Vector2 posMinOffset, Vector2 posMaxOffset)
		{
			El(new MenuSlider(game, gameObj2D, menuElement[menuElement.Count-1], minValue, maxValue, posMinOffset, posMaxOffset), 0, 0);
			menuElement[menuElement.Count-1].AddSlider((MenuSlider)el[els-1]);
		}
		
		public void addMenuAnimation(MenuAnimationSet menuAnimationSet, Vector2 startFrame, Vector2 endFrame, int animReps, int animSkipFrame)
		{
			animationFrameSet[(int)menuAnimationSet] = new AnimationFrameSet(startFrame, endFrame, animReps, animSkipFrame);
		}
		
		public override void Draw(GameTime gameTime)
		{
			// Nothing is drawn until FinalizeMenu has set the element positions.
			if(menufinalized)
			{
				base.Draw(gameTime);
			}
		}
    }
}
