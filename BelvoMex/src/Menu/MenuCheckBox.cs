/*
 * A checkbox attached to a master MenuElement at an offset and drawn only when its value is true.
 * It starts hidden. setValue and toggleValue mark it as changed, and getValue reports that flag
 * and clears it, so each change is seen by one read only.
 */
using Microsoft.Xna.Framework;
using BelvoMex.Game2D;

namespace BelvoMex.Menu
{
    public class MenuCheckBox : GameElement2D
    {

        bool value;
        MenuElement masterElement;
        int slaveOffsetIndex;
        bool hasChanged;

        public MenuCheckBox(CalnoNorGame game, GameObj2D gameObj2D, MenuElement masterElement, Vector2 offset) : base(game, gameObj2D, Vector2.Zero)
        {
            this.masterElement = masterElement;
            setMasterTo(masterElement, offset);
            // Stores the index of the last entry in the master's slaveOffset list as it stands
            // after setMasterTo.
            this.slaveOffsetIndex = masterElement.slaveOffset.Count-1;
            Hide();
        }

        public void setValue(bool value)
        {
            // hasChanged is set even when the new value equals the old one.
            this.value = value;
            hasChanged = true;
        }

        public void toggleValue()
        {
            this.setValue(!this.value);
        }

        public bool getValue(out bool hasChanged)
        {
            hasChanged = this.hasChanged;
            this.hasChanged = false;
            return value;
        }

        public override void Draw(Vector2 cam)
        {
            if (value)
                base.Draw(cam);
        }
    }
}
