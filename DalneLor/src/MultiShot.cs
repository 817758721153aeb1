/*
 * Fires one shot plus four scattering copies that rise together and drift apart sideways, each
 * copy colliding and vanishing on its own. Update moves the shared pos and widens the offsets.
 * collidedSquare tests and hides each visible part, and Draw renders the copies at pos plus or
 * minus their offsets before base.Draw.
 */
using BelvoMex;
using BelvoMex.Game2D;
using BelvoMex.Game2D.Platformer;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace DalneLor
{
	public class MultiShot : Weapon
	{
        /// <summary>
        /// Copies one and three sit at pos plus their offset, and copies two and four at pos minus
        /// it. Only X changes, so the copies spread left and right.
        /// </summary>
        public Vector2 scatterOffset1;
        public Vector2 scatterOffset2;
        public Vector2 scatterOffset3;
        public Vector2 scatterOffset4;

        public float scatterOffsetSpeed1;
        public float scatterOffsetSpeed2;
        public float scatterOffsetSpeed3;
        public float scatterOffsetSpeed4;

        public MultiShot(CalnoNorGame game, GameObj2D gameObj2D, Vector2 pos)
            : base(game, gameObj2D, pos)
        {
            // Only the first two copies are switched on here; copyVisible[2] and [3] keep whatever
            // the base set.
            copyVisible[0] = true;
            copyVisible[1] = true;
            scatterOffset1 = new Vector2(0, 0);
            scatterOffset2 = new Vector2(0, 0);
            scatterOffset3 = new Vector2(0, 0);
            scatterOffset4 = new Vector2(0, 0);
            speed = new Vector2(0f, 8f);

            // Below difficulty 3 each spread speed is random: copies one and two in [0, 4), three
            // and four in [0, 8). Otherwise the speeds are fixed at 4 and 8, so after 10 updates
            // the copies sit at X ±40 and ±80.
            if (calnoNor.player[0].diff < 3)
            {
                scatterOffsetSpeed1 = (float)(rn.NextDouble() * speed.Y * 0.5f);
                scatterOffsetSpeed2 = (float)(rn.NextDouble() * speed.Y * 0.5f);
                scatterOffsetSpeed3 = (float)(rn.NextDouble() * speed.Y);
                scatterOffsetSpeed4 = (float)(rn.NextDouble() * speed.Y);
            }
            else
            {
                scatterOffsetSpeed1 = speed.Y * 0.5f;
                scatterOffsetSpeed2 = speed.Y * 0.5f;
                scatterOffsetSpeed3 = speed.Y;
                scatterOffsetSpeed4 = speed.Y;
            }
        }

        public sealed override bool collidedSquare(Vector2 otherElPos, Vector2 otherElSize)
        {
            // All five tests run before any part is hidden, so one call can take out several
            // parts.
            bool otherColRes = Visible? gameObj2D.collidedSquare(pos, otherElPos, otherElSize) :false;

            bool otherColRes2 = copyVisible[0] ? gameObj2D.collidedSquare(pos + scatterOffset1, otherElPos, otherElSize) : false;
            bool otherColRes3 = copyVisible[1] ? gameObj2D.collidedSquare(pos - scatterOffset2, otherElPos, otherElSize) : false;
            bool otherColRes4 = copyVisible[2] ? gameObj2D.collidedSquare(pos + scatterOffset3, otherElPos, otherElSize) : false;
            bool otherColRes5 = copyVisible[3] ? gameObj2D.collidedSquare(pos - scatterOffset4, otherElPos, otherElSize) : false;

            

            if (otherColRes)
                Visible = false;
            if (otherColRes2)
                copyVisible[0] = false;
            if (otherColRes3)
                copyVisible[1] = false;
            if (otherColRes4)
                copyVisible[2] = false;
            if (otherColRes5)
                copyVisible[3] = false;
            // The weapon is hidden only once the main shot and every copy have been hit.
            if (!Visible && !copyVisible[0] && !copyVisible[1] && !copyVisible[2] && !copyVisible[3])
                Hide();

            if (otherColRes || otherColRes2 || otherColRes3 || otherColRes4)
                return true;

            return otherColRes5;
        }

        public sealed override void Update(PlatformerPlayer player_el)
        {
            pos.Y -= speed.Y;
            // Once the shot is more than 800 above the player, all parts are hidden.
            if (pos.Y < player_el.pos.Y - 800f)
            {
                copyVisible[0] = false;
                copyVisible[1] = false;
                copyVisible[2] = false;
                copyVisible[3] = false;
                Hide();
            }

            scatterOffset1.X += scatterOffsetSpeed1;
            scatterOffset2.X += scatterOffsetSpeed2;
            scatterOffset3.X += scatterOffsetSpeed3;
            scatterOffset4.X += scatterOffsetSpeed4;

            base.Update(player_el);
        }

        public sealed override void Draw(Vector2 cam)
        {
            SpriteBatch sb = additive ? calnoNor.additiveBatch : calnoNor.alphaBatch;
            if (copyVisible[0])
                gameObj2D.Draw(sb, this, pos + scatterOffset1, cam);
            if (copyVisible[1])
                gameObj2D.Draw(sb, this, pos - scatterOffset2, cam);
            if (copyVisible[2])
                gameObj2D.Draw(sb, this, pos + scatterOffset3, cam);
            if (copyVisible[3])
                gameObj2D.Draw(sb, this, pos - scatterOffset4, cam);
            base.Draw(cam);
        }
	}
}
