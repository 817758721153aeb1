/*
 * A single particle whose properties are each drawn once, in the constructor, between a min and
 * max from the Random passed in. Update, called once per frame, moves it and then changes speed,
 * rotation, remaining life and alpha, setting destroyed instead of removing anything. An optional
 * feature (timed life, fade in, fade out, acceleration, rotation) is switched on only when its min
 * value is positive. With followEmitter set, the position starts from zero rather than the emitter
 * position.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace BelvoMex.Game3D.Particles
{
    public class Particle3DBasic    
    {
    	public bool followEmitter;
    	public Vector3 pos;
    	public Vector3 origin;
    	public float rotation;
    	public Texture2D tex;
    	private float terminalDropSpeed;
    	private float gravity;
    	//
    	public int lifeOfParticle;
    	//
    	private float fadeInSpeed, fadeOutSpeed;
    	private Vector3 speed;
    	private float rawSpeed;
    	private float direction;
    	private float terminalSpeed;
    	private float acceleration;
    	private float rotateSpeed;
    	//
    	public float scale;
    	public float alpha;
    	//
    	private bool fadeIn;
    	private bool fadeOut;
    	private bool isFadingIn;
    	private bool isFadingOut;
    	private bool rotating;
    	private bool accelerating;
    	private bool timed;
    	private bool destroyWhenFaded;
    	private bool destroyWhenStopped;
    	public bool destroyed;
    	
        public Particle3DBasic(Texture2D tex, Vector3 pos, bool followEmitter, float terminalDropSpeed, float gravity,
        						int minLifeOfParticle, int maxLifeOfParticle, 
        						float minFadeInSpeed, float maxFadeInSpeed, float minFadeOutSpeed, float maxFadeOutSpeed, bool destroyWhenFaded, 
        						float minSpeed, float maxSpeed, float terminalSpeed, float minDirection, float maxDirection, 
        						float minAcceleration, float maxAcceleration, bool destroyWhenStopped,
        						float minRotateSpeed, float maxRotateSpeed,
        						float minScale, float maxScale,
        						Vector3 emitterOffset, Vector3 emitterSize, Random rn)
        {
        	alpha = 1f;
        	
        	// Random.Next(n) returns 0 to n-1, so an emitter size of (10,0,0) adds an X offset of
        	// 0 to 9 and nothing on Y or Z; a zero size adds zero on that axis.
        	this.pos = (((followEmitter) ? Vector3.Zero : pos) + emitterOffset)  + new Vector3(rn.Next((int)emitterSize.X), rn.Next((int)emitterSize.Y), rn.Next((int)emitterSize.Z));
        	this.tex = tex;
        	
        	//emitter properties
        	
        	this.followEmitter = followEmitter;
        	this.terminalDropSpeed = terminalDropSpeed;
        	this.gravity = gravity;
        	
        	//
        	
        	if(minLifeOfParticle > 0) //if you enter 0 then the particle will live forever
        	{
        		timed = true;
        		// The upper bound of Random.Next(min, max) is exclusive, so the life is min to
        		// max-1 frames; equal bounds give exactly min.
        		lifeOfParticle = rn.Next(minLifeOfParticle, maxLifeOfParticle);
        	}
        	
        	if(minFadeInSpeed > 0)
        	{
        		isFadingIn = true;
        		fadeIn = true;
        		alpha = 0f;
        		fadeInSpeed = (float)(rn.NextDouble() * (maxFadeInSpeed-minFadeInSpeed)) + minFadeInSpeed;
        	}
        	
        	if(minFadeOutSpeed > 0)
        	{
        		// With a fade in set, the fade out waits: Update switches to it once alpha reaches
        		// 1.
        		if(!fadeIn)
        			isFadingOut = true;
        		fadeOut = true;
        		fadeOutSpeed = (float)(rn.NextDouble() * (maxFadeOutSpeed-minFadeOutSpeed)) + minFadeOutSpeed;
        	}

        	// Direction is given in degrees; 0 points toward negative Y. For 90 degrees, sin is 1
        	// and -cos is 0, so speed becomes (rawSpeed, 0, rawSpeed); Z always gets the full
        	// rawSpeed.
        	direction = toRadians((float)(rn.NextDouble() * (maxDirection-minDirection)) + minDirection);
        	rawSpeed = (float)(rn.NextDouble() * (maxSpeed-minSpeed) + minSpeed);
        	speed = new Vector3(rawSpeed * (float)Math.Sin(direction), rawSpeed * -(float)Math.Cos(direction), rawSpeed);
        	//
        	
			
			if(minAcceleration > 0)
			{
				accelerating = true;
				// Acceleration is a multiplier applied each frame: above 1 speeds the particle up,
				// between 0 and 1 slows it down.
				acceleration = (float)(rn.NextDouble() * (maxAcceleration-minAcceleration)) + minAcceleration;
			}
        	this.terminalSpeed = terminalSpeed;
			
			
			if(minRotateSpeed > 0)
			{
				rotating = true;
				rotateSpeed = (float)(rn.NextDouble() * (maxRotateSpeed-minRotateSpeed)) + minRotateSpeed;
				// Rotate speed is given in degrees per frame and stored in radians.
				rotateSpeed = toRadians(rotateSpeed);
			}
			
			scale = (float)(rn.NextDouble() * (maxScale-minScale)) + minScale;

			this.destroyWhenFaded = destroyWhenFaded;
			this.destroyWhenStopped = destroyWhenStopped;
        }

        public void Update()
        {
        	// Position moves on the speed from the previous frame; the changes below take effect
        	// next frame.
        	pos += speed;
        	
        	if(gravity != 0)
        	{
        		speed.Y += gravity;
        		// Only positive (downward) Y speed is capped; upward speed is left alone.
        		if(speed.Y > terminalDropSpeed)
        		{
        			speed.Y = terminalDropSpeed;
        		}
        	}
        	
        	if(accelerating)
        	{
        		if(rawSpeed < terminalSpeed)
        		{
        			// Growth is geometric: rawSpeed 2 with acceleration 1.5 gives 3, then 4.5. The
        			// whole block runs only while rawSpeed is below terminalSpeed.
        			rawSpeed *= acceleration;
        			speed.X *= acceleration;
        			speed.Y *= acceleration;
        			speed.Z *= acceleration;
        			
        			if(rawSpeed > terminalSpeed)
        			{
        				// Past the limit, X and Y are each snapped to plus or minus terminalSpeed,
        				// so (3, -4) becomes (T, -T); a zero component stays zero, and Z keeps its
        				// scaled value.
        				speed.X = (Math.Sign(speed.X)) * terminalSpeed;
        				speed.Y = (Math.Sign(speed.Y)) * terminalSpeed;
        				accelerating = false;
        			}
        			
        			// With an acceleration below 1 the speed keeps shrinking, and below 0.1 the
        			// particle is destroyed if destroyWhenStopped is set.
        			if(rawSpeed < .1f)
        			{
        				if(destroyWhenStopped)
        					Destroy();
        			}
        		}
        	}
        	
        	if(rotating)
        	{
        		rotation += rotateSpeed;
        	}
        	
        	if(timed)
        	{
        		lifeOfParticle--;
        		
        		// A life of 1 is used up on the first Update.
        		if(lifeOfParticle < 1)
        		{
        			Destroy();
        		}
        	}
        	
        	// Fade in and fade out never both run in one frame; fade out starts only on the frame
        	// after alpha is clamped to 1.
        	if(isFadingIn)
        	{
        		alpha += fadeInSpeed;
        		// With fadeInSpeed 0.25 alpha goes 0.25, 0.5, 0.75, 1.0, and 1.0 is not above 1,
        		// so the clamp happens on the fifth frame at 1.25.
        		if(alpha > 1f)
        		{
        			alpha = 1f;
        			isFadingIn = false;
        			if(fadeOut)
        				isFadingOut = true;
        		}
        	}
        	else if (isFadingOut)
        	{
        		alpha -= fadeOutSpeed;
        		if(alpha < 0f)
        		{
        			alpha = 0f;
        			isFadingOut = false;
        			if(destroyWhenFaded)
        				Destroy();
        		}
        	}
        }
        
        public float toRadians(float deg)
        {
        	return (float)((Math.PI * deg)/180f);
        }
        
        /// <summary>
        /// Only flags the particle; whoever owns it must check destroyed and drop it.
        /// </summary>
        public void Destroy()
        {
        	destroyed = true;
        }
        
        public void Draw(SpriteBatch spriteBatch, Vector3 pos, Vector3 cam)
        {
        }
    }
}
