/*
 * Converts a window-placement action name or a pressed key into a step of -1, 0 or 1 on each axis,
 * where Up is -1 and Down is 1. Both factories start from a zero vector and set only the axes
 * their input calls for. The property setters silently ignore any other value, so neither axis can
 * hold a larger step.
 */
using System;
using System.Windows.Forms;

namespace ZenriDex
{
    public class MovementVector
    {

        /// <summary>
        /// Both fields start at 0, so an axis left unset means no movement on it.
        /// </summary>
        private int _x, _y;
        public int X
        {
            get { return this._x; }
            set { if (value == 1 || value == 0 || value == -1){
                    this._x = value;
                }
            }
        }

        public int Y
        {
            get { return this._y; }
            set { if (value == 1 || value == 0 || value == -1) {
                    this._y = value; } }
        
    }

        public static MovementVector FromString(String name)
        {
            if (String.IsNullOrEmpty(name))
            {
                 throw new ArgumentException("Missing parameter name", nameof(name));
            }
            var result = new MovementVector();

            // A name containing MaximizeToScreen gives (0,0), whatever direction words it also
            // holds.
            if (name.Contains("MaximizeToScreen"))
            {
                return result;
            }
            result.X = name.Contains("Left") ? -1 : 0;
            // Right is checked after Left, so a name with both yields 1, and Down likewise wins
            // over Up; "UpLeft" gives (-1,-1).
            result.X = name.Contains("Right") ? 1 : result.X;
            result.Y = name.Contains("Up") ? -1 : 0;
            result.Y = name.Contains("Down") ? 1 : result.Y;

            return result;
        }

        



         public static MovementVector FromKey(Keys key)
        {
            var result = new MovementVector();
            // The numpad keys form a compass around NumPad5, so NumPad1 gives (-1,1), down-left.
            // Return, NumPad5 and unlisted keys leave (0,0).
            switch (key)
            {
                case Keys.Left:
                case Keys.NumPad4:
                    result.X = -1;
                    break;
                case Keys.Right:
                case Keys.NumPad6:
                    result.X = 1;
                    break;
                case Keys.Down:
                case Keys.NumPad2:
                    result.Y = 1;
                    break;
                case Keys.Up:
                case Keys.NumPad8:
                    result.Y = -1;
                    break;
                case Keys.NumPad1:
                    result.X = -1;
                    result.Y = 1;
                    break;
                case Keys.NumPad3:
                    result.X = 1;
                    result.Y = 1;
                    break;
                case Keys.NumPad7:
                    result.X = -1;
                    result.Y = -1;
                    break;
                case Keys.NumPad9:
                    result.X = 1;
                    result.Y = -1;
                    break;
                case Keys.Return:
                case Keys.NumPad5: break;
            }
            return result;
        }
    }
}
