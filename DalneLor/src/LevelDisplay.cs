/*
 * Draws three overlays for a level that run independently of one another. The first is a vertical
 * column of letters near the right edge, which scrolls a new message in from above. The other two
 * are a two-line tip panel and a two-line accomplishment panel; each eases upward from below and
 * then fades out. updateMessage, newTip and newAccomplishment only set fields; Update advances the
 * scroll offset, positions and alphas each frame, and Draw renders from those fields. Tip text
 * comes from two parallel lists filled in the constructor, and accomplishment names from a
 * separate list, each picked by position.
 */
using System.Collections.Generic;
using System.Linq;
using BelvoMex;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Media;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;

namespace DalneLor
{
    public class LevelDisplay:XDrawableGameComponent
    {
        private IAISGame IxDrake;
        /// <summary>
        /// One texture serves as the backdrop for both the tip and the accomplishment panels,
        /// stretched to each panel's measured size.
        /// </summary>
        private Texture2D tipBak;
        private string message;
        private string nextMessage;
        /// <summary>
        /// Scroll offset of the message column, from 0 up to 720; it only moves while a nextMessage
        /// is queued.
        /// </summary>
        private int y;
        /// <summary>
        /// Pixels per update, so a full message change takes 720 / 16 = 45 updates.
        /// </summary>
        private int yspeed;

        /// <summary>
        /// Only tippos.Y animates on its own; the second line and backdrop Y values are recomputed
        /// from it every frame so all three move together.
        /// </summary>
        private Vector2 tippos;
        private Vector2 tip2pos;
        private Vector2 tipBakPos;
        private Vector2 tipBackSize;
        /// <summary>
        /// Multiplies the text colour; the backdrop is drawn at half this value.
        /// </summary>
        private float tipalpha;



        private bool tipvisible;

        private Vector2 accpos;
        private Vector2 acc2pos;
        private Vector2 accBakPos;
        private Vector2 accBackSize;
        private float accalpha;
        private bool accomplishmentvisible;

        /// <summary>
        /// Indexed from 0 by newAccomplishment, unlike the tips, which are numbered from 1.
        /// </summary>
        private List<string> accs;
        private string acc;

        /// <summary>
        /// tips and tips2 are parallel: AddTip appends to both, so index i holds the two lines of
        /// one tip.
        /// </summary>
        private List<string> tips;
        private List<string> tips2;
        private string tip;
        private string tip2;
        
        public LevelDisplay(CalnoNorGame game): base(game)
        {
            // The same game object seen through IAISGame, used only to read tipsDisabled in Draw;
            // the cast throws if the game does not implement that interface.
            IxDrake = (IAISGame)game;
            tipBak = game.Content.Load<Texture2D>("spr_healthBlock");
            y = 0;
            yspeed = 16;
            tipvisible = false;
            message = "";
            nextMessage = "";


            accs = new List<string>();

            tips = new List<string>();
            tips2 = new List<string>();
            // Order matters: newTip(n) shows the nth AddTip call, so inserting or removing a line
            // renumbers every later tip. Repeated text still takes its own number, and the 47
            // calls make 1 to 47 the valid range.
            AddTip("Don't be reckless - Concentrate on avoiding the missiles", "rather than firing your weapon, you may live longer.");
            AddTip("Don't forget to use your secondary weapons!", "(Left Trigger)");
            AddTip("Reminder: Press down on the left stick to drop below", "the glowing yellow safety net platforms.");
            AddTip("Sure, it LOOKS like fun,", "but juggling chainsaws should only be done by professionals.");
            AddTip("Your health and score are automatically", "saved at the beginning of each level.");
            AddTip("Reminder: Use the right stick to look up and down", "if you need a better view of your surroundings");
            AddTip("Be careful with your drones -", "it only takes one shot to destroy them and they can be very helpful.");
            AddTip("Paralyzer beams will hold you in place temporarily,", "but your weapons will still fire.");
            AddTip("If you get a Multi-Shot, watch for a second one before using all your ammo.", "Your ammo will replenish and you will get 5 shots!");

            AddTip("Try to get a job you enjoy -", "a happy worker is a productive worker.");
            AddTip("Drones and shields will stay with you from", "one level to the next.");
            AddTip("Disappearing platforms can be tricky.", "try making your jump just before it appears to give yourself a little extra time.");
            
            AddTip("Secondary weapons can take out more enemies at a time", "and increase your efficiency bonus.");
            AddTip("Try to hold onto your drone as long as possible -", "if you get another Drone Power-up while you have one, you will have two drones!");

            AddTip("Some of the tips on here are actually in the Help Section - who knew?", "(Well, besides us, of course)");
			
			AddTip("Don't eat lead.", "Or lead paint.");
			AddTip("To get a higher score, kill enemies from a higher platform", "to get a higher multiplier");
			AddTip("Careful with that Left Trigger!", "Don't use a secondary weapon while there are no enemies on the screen");
			AddTip("When doing electrical work on your house -", "alway shut off ALL of the power first.  Just trust me on this one.");
			AddTip("NEVER turn off the power of your system while in the middle of a game", "That's just good practice for any game.");
			AddTip("When filling out a job applicaion, always fill it out completely", "Leaving empty spaces is very unprofessional");
			AddTip("If you fall - be careful where you land", "Those hazards you avoided earlier are still there!");
			AddTip("There are no cheat codes for this game", "But I'm betting someone out there is trying to find one anyway.");
			AddTip("When trying to avoid fireballs", "make sure you aren't jumping onto a disappearing platform");
			AddTip("Lasers can take out a very large group of enemies", "just make sure you are moving as you are firing it!");
			AddTip("Never try to attack a tree with a ladder", "Sure it looks hilarious, but in the end you'll get hurt more than the tree.");
			AddTip("The Boss level is next, be prepared:", "drones and shields are your priority");
			AddTip("Never put metal objects in the microwave", "I don't care if the sparks look pretty");
			AddTip("This game does not have a time limit", "for the harder parts, take your time to get it right");
			AddTip("Watch to see where the spiked balls land", "and you will often see places where you can easily avoid them");
			AddTip("If you ever want to gamble at a casino follow one simple rule:", "Never gamble your winnings.");
			AddTip("If you find this level too easy.", "you are ready for a higher difficulty");
			AddTip("Did you know you can turn these tips off in Options?", "Wha-?  What do you mean I should have said that in Level 1?!");
			AddTip("Your cannon is painfully heavy, hence the single direction shooting.", "Be sure to work in some stretching exercises before any mission!");
			AddTip("Press down on the left stick to drop below the", "glowing yellow safety net platforms.");
			AddTip("As you see here, a few of the gems made it into", "Earth's atmosphere. Aliens followed. Panic ensued.");
			AddTip("Play through all three trial levels for a", "preview of some of the full version features!");
			AddTip("Use the right stick to look up and down", "if you need a better view of your surroundings");
			AddTip("In the full version, your health and score are ", "automatically saved at the beginning of each level.");
			AddTip("Q: Why are we doing this on foot on big platforms?", "A: It's a game. Stop thinking about it.");
			AddTip("Secondary weapons can take out more enemies at a time", "and increase your efficiency bonus.");
			AddTip("So who is the real hostile element here. Us or them?", "Only time (and sequels) will tell!");
			AddTip("Try to hold onto your drone as long as possible -", "if you get another Drone Power-up while you have one, you will have two drones!");
			AddTip("You can check out our ongoing progress", "at www.braletro.com");
			AddTip("There is a mission and a practice mode. Mission mode", "Has accomplishments and the possibility for a much higher score!");
			AddTip("If you have multiple secondary weapons,", "you can select them using the D-pad");
			AddTip("The trial is almost over... finish this level for a", "preview of some of the full version features!");


            // Position in this list is the number newAccomplishment expects, so the valid range is
            // 0 to 9.
            accs.Add("Crazy Like a Fox");
            accs.Add("Ooooh...Shiny!");
            accs.Add("The Mother Load");
            accs.Add("No Longer Hostile");
            accs.Add("Always Good to Have a Friend... or Two");
            accs.Add("Accurate Is My Middle Name");
            accs.Add("Better than Human");
            accs.Add("BOOM");
            accs.Add("Invincible");
            accs.Add("Perfection");


        }

        /// <summary>
        /// Only queues the text, and Update starts scrolling on the next frame. Calling again
        /// mid-scroll replaces the queued text without resetting y, so the new text covers only the
        /// remaining distance. Passing an empty string stops the scroll with y left where it is.
        /// </summary>
        public void updateMessage(string nextMessage)
        {
            this.nextMessage = nextMessage;
        }

        public override sealed void Update(GameTime gameTime)
        {
            // The empty string is the marker for nothing queued.
            if (nextMessage != "")
            {
                y += yspeed;
                // At 720 the incoming text has reached the old text's starting spot (see Draw).
                // Swapping message and resetting y to 0 therefore leaves the text where it already
                // was on screen.
                if (y >= 720)
                {
                    y = 0;
                    message = nextMessage;
                    nextMessage = "";
                }
            }
            if (tipvisible)
            {
                // Moves 10% of the remaining gap to y = 340 each frame, an ease-out. Starting from
                // 2000, the gap of 1660 drops below 1 after 71 frames.
                float dist = tippos.Y - 340;
                tippos.Y -= dist * 0.1f;
                tip2pos.Y = tippos.Y + 20;
                tipBakPos.Y = tippos.Y - 5;
                // Fading starts only once the panel is within a pixel of its target. At 0.003 per
                // frame, alpha goes from 1 to under 0.1 in about 300 frames, and then the panel is
                // hidden.
                if (tippos.Y < 341)
                {
                    tipalpha -= 0.003f;
                    if (tipalpha < 0.1f)
                    {
                        tipvisible = false;
                    }
                }
            }
            // Same easing and fade as the tip panel, but settling at y = 540, 200 pixels lower.
            if (accomplishmentvisible)
            {
                float dist = accpos.Y - 540;
                accpos.Y -= dist * 0.1f;
                acc2pos.Y = accpos.Y + 20;
                accBakPos.Y = accpos.Y-5;
                if (accpos.Y < 541)
                {
                    accalpha -= 0.003f;
                    if (accalpha < 0.1f)
                    {
                        accomplishmentvisible = false;
                    }
                }


            }
            base.Update(gameTime);
        }

        /// <summary>
        /// Each call takes the next tip number after those already added.
        /// </summary>
        public void AddTip(string tipline, string tip2line)
        {
            tips.Add(tipline);
            tips2.Add(tip2line);
        }

        public void newTip(int tipNum)
        {
            // Numbers are 1-based; 0 or a negative number leaves the current tip unchanged. A
            // number above the tip count makes the list indexer throw.
            if (tipNum > 0)
            {
                tipvisible = true;
                int gtnum = tipNum - 1;
                tip = "TIP: " + tips[gtnum];
                tip2 = tips2[gtnum];
                // Each line is centred on x = 640 from its measured width; for example, a
                // 400-pixel line starts at 440.
                float size1 = calnoNor.mainFont.MeasureString(tip).X;
                float size2 = calnoNor.mainFont.MeasureString(tip2).X;
                tippos.X = 640 - (int)(size1 / 2);
                tip2pos.X = 640 - (int)(size2 / 2);
                // Starts far below the target so that Update's easing slides it up into view.
                tippos.Y = 2000;

                tipalpha = 1;
                // The backdrop spans the wider line plus 5 pixels on each side. Its height is one
                // line's height plus 30, which covers the second line drawn 20 pixels lower.
                tipBakPos.X = (size1 > size2) ? tippos.X-5 : tip2pos.X-5;
                tipBackSize.X = (size1 > size2) ? size1 : size2;
                tipBackSize.X += 10;
                tipBackSize.Y = calnoNor.mainFont.MeasureString(tip).Y + 30;
            }
        }

        /// <summary>
        /// Has no range guard: accnum indexes accs directly, so it must be 0 to 9. A new call
        /// restarts the panel from the bottom even if one is already showing.
        /// </summary>
        public void newAccomplishment(int accnum)
        {
            accomplishmentvisible = true;
            acc = accs[accnum];
            // The fixed header line is measured so the backdrop fits whichever of the two lines is
            // wider.
            float size1 = calnoNor.mainFont.MeasureString("Accomplishment Fulfilled:").X;
            float size2 = calnoNor.mainFont.MeasureString(acc).X;
            accpos.X = 640 - (int)(size1 / 2);
            acc2pos.X = 640 - (int)(size2 / 2);
            accpos.Y = 2000;

            accalpha = 1;
            accBakPos.X = (size1 > size2) ? accpos.X - 5 : acc2pos.X - 5;
            accBackSize.X = (size1 > size2) ? size1 : size2;
            accBackSize.X += 10;
            accBackSize.Y = calnoNor.mainFont.MeasureString(acc).Y + 30;

        }

        public override sealed void Draw(GameTime gameTime)
        {
            // The column is vertically centred on y + 360 at 12.5 pixels per character; a
            // 10-letter message at y = 0 starts at 235. Only X is recomputed per letter, which
            // centres each letter on x = 1175.
            textpos.Y = y + 360 - (int)(message.Length * 12.5);
            for (int i = 0; i < message.Length; i++)
            {
                string letter = message.Substring(i, 1);
                textpos.X = 1175 - (calnoNor.mainFont.MeasureString(letter).X/2);
                drawString(letter);
            }
            if (nextMessage != "")
            {
                // The incoming text is drawn 720 pixels above the current one. As y climbs to 720,
                // both slide down together and the new text ends centred where the old one began.
                textpos.Y = y - 360 - (int)(nextMessage.Length * 12.5);
                for (int i = 0; i < nextMessage.Length; i++)
                {
                    string letter = nextMessage.Substring(i, 1);
                    textpos.X = 1175 - (calnoNor.mainFont.MeasureString(letter).X / 2);
                    drawString(letter);
                }

            }
            // Disabling tips only suppresses drawing; Update keeps animating, so a tip still
            // expires on schedule.
            if (tipvisible && !IxDrake.tipsDisabled)
            {
                calnoNor.alphaBatch.Draw(tipBak, new Rectangle((int)tipBakPos.X, (int)tipBakPos.Y, (int)tipBackSize.X, (int)tipBackSize.Y), Color.White * (tipalpha * 0.5f));
                drawString(calnoNor.mainFont, tip, tippos, Color.White*tipalpha);
                drawString(calnoNor.mainFont, tip2, tip2pos, Color.White * tipalpha);

            }
            if (accomplishmentvisible)
            {
                // The backdrop uses half the text alpha, so it fades in step with the text.
                calnoNor.alphaBatch.Draw(tipBak, new Rectangle((int)accBakPos.X, (int)accBakPos.Y, (int)accBackSize.X, (int)accBackSize.Y), Color.White*(accalpha*0.5f));
                drawString(calnoNor.mainFont, "Accomplishment fulfilled:", accpos, Color.White*accalpha);
                drawString(calnoNor.mainFont, acc, acc2pos, Color.White * accalpha);

            }

            base.Draw(gameTime);
        }

    }
}
