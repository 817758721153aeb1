/*
 * Base class for platformer world pieces: a GameElement2D that is shown as soon as it is
 * constructed, with three public integer fields and a virtual RockTheGravity hook. Unless a
 * subclass overrides that hook, it returns 0 and sets elnum to 0.
 */
using Microsoft.Xna.Framework;

namespace BelvoMex.Game2D.Platformer
{
    public class PlatformerWorldElement : GameElement2D
    {
        public int armadaNumTrigger;
        public int shipsLeftTrigger;
        public int conveyor;

        public PlatformerWorldElement(CalnoNorGame game, GameObj2D gameObj) : base(game, gameObj)
        {
            this.Show();
        }

        public PlatformerWorldElement(CalnoNorGame game, GameObj2D gameObj, Vector2 pos) : base(game, gameObj, pos)
        {
            this.Show();
        }

        public virtual int RockTheGravity(PlatformerWorldElement[] el, int els, out int elnum)
        {
            elnum = 0;
            return 0;
        }

        public override void Update()
        {
            base.Update();
        }
    }
}
