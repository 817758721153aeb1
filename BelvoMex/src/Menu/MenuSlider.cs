/*
 * Moves a slider element along a line relative to a master menu element, in proportion to a value
 * between minValue and maxValue. The value is turned into an offset in the master's slaveOffset
 * list. Each change sets a flag that getValue reports once and then clears.
 */
using System.Xml.Serialization;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Input.Touch;
using BelvoMex.Game2D;
using BelvoMex;

namespace BelvoMex.Menu
{
    public class MenuSlider : GameElement2D
    {
        private float value;
        private float minValue;
        private float maxValue;
        private float valueRange;

        private Vector2 displayRange;
        private Vector2 displayMult;
        private Vector2 posMinOffset;

        /// <summary>
        /// Index of the last slaveOffset entry after setMasterTo; setValueAbsolute overwrites that
        /// entry.
        /// </summary>
        private int slaveOffsetIndex;

        private MenuElement masterElement;

        private bool hasChanged;

        public float stepPercent;

        public MenuSlider(CalnoNorGame game, GameObj2D gameObj2D, MenuElement masterElement, float minValue, float maxValue, Vector2 posMinOffset, Vector2 posMaxOffset)
            : base(game, gameObj2D, Vector2.Zero)
        {
            this.masterElement = masterElement;
            setMasterTo(masterElement, posMinOffset);

            this.slaveOffsetIndex = masterElement.slaveOffset.Count - 1;

            this.posMinOffset = posMinOffset;

            this.minValue = minValue;
            this.maxValue = maxValue;

            this.valueRange = maxValue - minValue;

            displayRange = posMaxOffset - posMinOffset;

            // Display units per value unit: with values 0 to 100 and offsets (0,0) to (200,0),
            // displayMult is (2,0) and a value of 25 sits at (50,0). Equal min and max give a
            // valueRange of 0, which makes these infinite or NaN.
            displayMult = new Vector2(displayRange.X / valueRange,
                displayRange.Y / valueRange);

            // Each step is 4% of the range, so 25 steps cover it.
            stepPercent = .04f;
        }

        /// <summary>
        /// Values are not clamped here, so values outside the range place the slider past either
        /// end.
        /// </summary>
        public void setValueAbsolute(float value)
        {
            this.value = value;
            // The position is scaled from value - minValue, so minValue lines up with posMinOffset.
            masterElement.slaveOffset[slaveOffsetIndex] = posMinOffset + new Vector2(displayMult.X * (value - minValue), displayMult.Y * (value - minValue));
            hasChanged = true;
        }

        public void setValuePercent(float valuePercent)
        {
            // The percent is a 0 to 1 fraction of the range, counted from minValue.
            setValueAbsolute(minValue + valuePercent * valueRange);
        }

        public void increaseValue()
        {
            // Steps first and then clamps, so the change flag is set even when the value was
            // already at maxValue.
            setValueAbsolute(value + (valueRange * stepPercent));
            if (value > maxValue)
            {
                setValueAbsolute(maxValue);
            }
        }

        public void decreaseValue()
        {
            setValueAbsolute(value - (valueRange * stepPercent));
            if (value < minValue)
            {
                setValueAbsolute(minValue);
            }
        }

        public float getValue(out bool hasChanged)
        {
            hasChanged = this.hasChanged;
            // Cleared on read, so each change is reported to only one caller.
            this.hasChanged = false;
            return value;
        }
    }
}
