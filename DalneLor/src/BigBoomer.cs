/*
 * A projectile that climbs 4 units per frame and explodes on its first hit, playing an explosion
 * sound once. After that it tests collisions with an enlarged 250x250 box centred on its position.
 * It hides itself once it is more than 1000 units above the player.
 */
namespace DalneLor
{
    #region Using Statements
    using Microsoft.Xna.Framework;
    using Microsoft.Xna.Framework.Audio;
    using Microsoft.Xna.Framework.Graphics;
    using Microsoft.Xna.Framework.Input;
    using Microsoft.Xna.Framework.Media;
    using Microsoft.Xna.Framework.Storage;
    using BelvoMex.Game2D;
    using BelvoMex.Game2D.Platformer;
    using BelvoMex;
    #endregion

    public class BigBoomer : Weapon
    {
        int snd_explosion;
        public BigBoomer(CalnoNorGame game, GameObj2D gameObj2D, Vector2 pos, int snd_explosion)
            : base(game, gameObj2D, pos)
        {
            this.snd_explosion = snd_explosion;
            // Update subtracts speed.Y from pos.Y, so 4 moves the weapon toward smaller Y each
            // frame.
            this.speed = new Vector2(0, 4f);
        }

        public sealed override bool collidedSquare(Vector2 otherElPos, Vector2 otherElSize)
        {
            bool returnbool;
            if (destroying)
            {
                gameObj2D.size = new Vector2(250, 250);
                // The 125 offset centres the 250x250 box on pos; for example, pos (500, 300) tests
                // a box starting at (375, 175).
                returnbool = gameObj2D.collidedSquare(pos - new Vector2(125, 125), otherElPos, otherElSize);
            }
            else
                returnbool = gameObj2D.collidedSquare(pos, otherElPos, otherElSize);
            // Only the first hit calls destroy; later hits during the blast still return true
            // without destroying again.
            if (returnbool && !destroying)
                destroy();
            return returnbool;
        }

        public sealed override void destroy()
        {
            // The sound plays only while destroying is still false, so repeated destroy calls stay
            // silent.
            if (!destroying)
                calnoNor.audioHandler.PlayGameSound(snd_explosion);
            base.destroy();
        }

        public sealed override void Update(PlatformerPlayer player_el)
        {
            if (!destroying)
                this.pos.Y -= this.speed.Y;
            // Hides the weapon once it is more than 1000 units above the player.
            if (this.pos.Y < player_el.pos.Y - 1000)
                Hide();
            base.Update(player_el);
        }
    }
}
