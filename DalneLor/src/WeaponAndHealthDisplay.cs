/*
 * Draws the in-game HUD: stacked d-pad icons for owned weapons on the left, a health bar below
 * them, the diamond counter, and the current weapon's icon, label and ammo, which slide in from
 * the left. reset picks the icon and label and restarts the slide, and Update advances the slide
 * offset. Draw takes the counts each frame and eases the stacked positions toward their targets,
 * so those Y fields carry state from one call to the next.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using BelvoMex;
using BelvoMex.Game2D;

namespace DalneLor
{
    public class WeaponAndHealthDisplay : XDrawableGameComponent
    {
        /// <summary>
        /// pos is the horizontal offset added to the weapon icon, label and ammo display. It climbs
        /// from startPos toward finalPos.
        /// </summary>
        public int pos, startPos, finalPos, speed;

        public Texture2D weaponIcon, bigboomerIcon, LaserIcon, MultiShot3Icon, MultiShot5Icon;

        public Texture2D dpadFrame, bigBoomerDpad, laserDpad, multiShotDpad;

        // START HEALTH DEFINITIONS
        public Texture2D laserBar, missileBar; // Used for laser and multi-shot indicators
        private Texture2D healthBar, healthBlock;
        private Texture2D gemMarker;
        // END HEALTH

        // START WEAPONDEFS
        public String weaponText;
        /// <summary>
        /// Decides which d-pad icon is left out of the stack and which ammo display is drawn;
        /// Missile skips the whole weapon block.
        /// </summary>
        public WeaponType weaponType; // used to compare to find new weapon and missile icons
        // END WEAPONDEFS

        // START DPAD DISPLAY DEFS

        float multiShotDpadY;
        float laserDpadY;
        float bigBoomerDpadY;

        // END DPAD DISPLAY DEFS

        // START HEALTH DISPLAY DEFS

        float healthY; // to be displayed on the left

        // END HEALTH DISPLAY DEFS


        public WeaponAndHealthDisplay(CalnoNorGame game)
            : base(game)
        {
            // Weapon and Health Assets

            bigboomerIcon = game.Content.Load<Texture2D>("PowerUps\\spr_pu_bigboomer_icon");

            LaserIcon = game.Content.Load<Texture2D>("PowerUps\\spr_pu_laser_icon");
            MultiShot3Icon = game.Content.Load<Texture2D>("PowerUps\\spr_pu_multishot3_icon");
            MultiShot5Icon = game.Content.Load<Texture2D>("PowerUps\\spr_pu_multishot5_icon");

            laserBar = game.Content.Load<Texture2D>("PowerUps\\spr_laser_bar");
            missileBar = game.Content.Load<Texture2D>("PowerUps\\spr_missile_bar");

            dpadFrame = game.Content.Load<Texture2D>("spr_dpadFrame");
            bigBoomerDpad = game.Content.Load<Texture2D>("spr_dpad_up");
            multiShotDpad = game.Content.Load<Texture2D>("spr_dpad_left");
            laserDpad = game.Content.Load<Texture2D>("spr_dpad_right");

            gemMarker = game.Content.Load<Texture2D>("WorldElements\\spr_gemMarker");
            
            healthBar = game.Content.Load<Texture2D>("spr_healthBar");
            healthBlock = game.Content.Load<Texture2D>("spr_healthBlock");

            // With these values, Update reaches finalPos after 30 calls (600 / 20).
            startPos = -600;
            finalPos = 0;
            pos = startPos;
            speed = 20;
            
        }

        /// <summary>
        /// Restarts the slide and sets the icon and label. It also sets the chosen weapon's d-pad Y
        /// near the top of the stack, so when another weapon later becomes current, that icon eases
        /// in from there. Any other WeaponType, such as Missile, keeps the previous icon and label.
        /// </summary>
        public void reset(WeaponType weaponType, bool multi5shot)
        {
            pos = startPos;
            this.weaponType = weaponType;
            switch (weaponType)
            {
                case WeaponType.MultiShot:
                    multiShotDpadY = 124f;
                    if (multi5shot)
                    {
                        weaponIcon = MultiShot5Icon;
                        weaponText = "Left Trigger: MultiShot (5)";
                    }
                    else
                    {
                        weaponIcon = MultiShot3Icon;
                        weaponText = "Left Trigger: MultiShot (3)";
                    }
                    break;

                case WeaponType.Laser:
                    laserDpadY = 128f;
                    weaponIcon = LaserIcon;
                    weaponText = "Left Trigger: Laser";
                    break;

                case WeaponType.BigBoomer:
                    bigBoomerDpadY = 128f;
                    weaponIcon = bigboomerIcon;
                    weaponText = "Left Trigger: BigBoomer";
                    break;
            }
        }

        public sealed override void Update(GameTime gameTime)
        {
            // The check comes before the add, so if the distance were not a multiple of speed, pos
            // would end past finalPos by less than speed.
            if (pos < finalPos)
                pos += speed;
            base.Update(gameTime);
        }

        // Need to draw the Dpad, (some  maps, the playerstats), Gem Counters, Health Bar
        public void Draw(int multiCount, int laserCount, int bigBoomerCount, int gotDiamonds, int totalDiamonds)
        {
            // Draw the health bar to the left, it raises when there is a stack of items
            float barY = 124f;
            // Each owned weapon that is not current gets a slot 70 apart starting at 124, in the
            // fixed order BigBoomer, Laser, MultiShot. The easing y = target + (y - target) * 0.5
            // halves the gap on each call; for example, 128 heading to 194 becomes 161, then
            // 177.5.
            if (weaponType!=WeaponType.BigBoomer && bigBoomerCount>0)
            {
                bigBoomerDpadY = barY + (bigBoomerDpadY - barY) * 0.5f;
                calnoNor.alphaBatch.Draw(bigBoomerDpad, calnoNor.screenRectangle(new Vector2(79, bigBoomerDpadY), bigBoomerDpad), Color.White);
                barY += 70f;
            }
            if (weaponType != WeaponType.Laser && laserCount>0)
            {
                laserDpadY = barY + (laserDpadY - barY) * 0.5f;
                calnoNor.alphaBatch.Draw(laserDpad, calnoNor.screenRectangle(new Vector2(79, laserDpadY), laserDpad), Color.White);
                barY += 70f;
            }
            if (weaponType != WeaponType.MultiShot && multiCount>0)
            {
                multiShotDpadY = barY + (multiShotDpadY - barY) * 0.5f;
                calnoNor.alphaBatch.Draw(multiShotDpad, calnoNor.screenRectangle(new Vector2(79, multiShotDpadY), multiShotDpad), Color.White);
                barY += 70f;
            }

            // Draws the health bar
            healthY = barY + (healthY - barY) * 0.5f;
            // The bar spans from healthY down to 620.
            float healthHeight = 620f - healthY;
            calnoNor.alphaBatch.Draw(healthBar, calnoNor.screenRectangle(100, healthY, 20, healthHeight), Color.White * 0.5f);
            // barHeight is the empty part, (height - 10) * (1 - health / 100), which treats health
            // as 0 to 100. For example, healthY 124 gives a height of 496, and health 75 gives 486
            // * 0.25 = 121.5, truncated to 121.
            int barHeight = (int)(healthHeight - 10 - calnoNor.player[0].health * ((healthHeight - 10) * 0.01f));
            // The block is inset by 5 from the bar's top and sides (x 105, width 10, inside x 100,
            // width 20).
            calnoNor.alphaBatch.Draw(healthBlock, calnoNor.screenRectangle(105, healthY + 5, 10, barHeight), Color.White * 0.5f);

            // Draw the Gems numbers
            calnoNor.alphaBatch.Draw(gemMarker, calnoNor.screenRectangle(new Vector2(608, 50), gemMarker), Color.White);
            // The counts are centred at x 640 on two lines.
            centerString(calnoNor.gameFont[0], "" + gotDiamonds, new Vector2(640, 50), Color.White);
            centerString(calnoNor.gameFont[0], "of " + totalDiamonds, new Vector2(640, 81), Color.White);


            // Drawing of the weapons icons and stuff

            if (weaponType != WeaponType.Missile)
            {
            
                // The icon and label x values include pos, so at the start of a slide they sit 600
                // left of their resting place.
                calnoNor.alphaBatch.Draw(weaponIcon, calnoNor.screenRectangle(new Vector2(516 + pos, 50), weaponIcon), Color.White * 0.6f);
                rightString(calnoNor.mainFont, weaponText, new Vector2(478 + pos, 50), Color.White);

                // Difficulties below 3 shrink the ammo spacing and width to a quarter.
                float ammoDifficultyFactor = calnoNor.player[0].diff < 3 ? 0.25f : 1f;

                if (weaponType == WeaponType.MultiShot)
                {
                    // One missileBar is drawn per shot, each stepping 16 * factor left of 478 +
                    // pos. At rest, the third bar (i = 2) sits at 446 with a factor of 1 and at
                    // 470 with 0.25.
                    for (int i=0; i<multiCount; i++)
                    calnoNor.alphaBatch.Draw(missileBar, calnoNor.screenRectangle(new Vector2(478 - i * 16 * ammoDifficultyFactor + pos, 81), missileBar), Color.White * 0.6f);
                }
                else
                if (weaponType==WeaponType.Laser)
                {
                    // The bar is laserCount * 5 * factor wide and ends at 478 + pos. For example,
                    // 20 shots at a factor of 1 give a width of 100 starting at 378.
                    calnoNor.alphaBatch.Draw(laserBar, calnoNor.screenRectangle(478 - laserCount * 5 * ammoDifficultyFactor + pos, 81, laserCount * 5 * ammoDifficultyFactor, 16), Color.White * 0.6f);
                }
                else
                if (weaponType == WeaponType.BigBoomer)
                {
                    rightString(calnoNor.mainFont, "(One Time Use!)", new Vector2(478 + pos, 81), Color.White);
                }
            }  

            
        }

    }
}
