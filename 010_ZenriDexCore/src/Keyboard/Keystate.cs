/*
 * Immutable snapshot of one key code and which modifier keys were down with it.
 */
using System;
using System.Windows.Forms;

namespace ZenriDex.Core.Keyboard
{
    public struct Keystate
    {
        public Keystate(Keys key, bool control, bool alt, bool shift, bool windows)
        {
            // Masking with Keys.KeyCode strips modifier flags, so Keys.Control | Keys.A becomes
            // Keys.A; a code with no named Keys member becomes Keys.None.
            Key = key & Keys.KeyCode;
            if (!Enum.IsDefined(typeof(Keys), (int)Key))
            {
                Key = Keys.None;
            }

            Control = control;
            Alt = alt;
            Shift = shift;
            Windows = windows;
        }

        public bool Windows { get; }

        public Keys Key { get; }

        public bool Control { get; }

        public bool Alt { get; }

        public bool Shift { get; }
    }
}
