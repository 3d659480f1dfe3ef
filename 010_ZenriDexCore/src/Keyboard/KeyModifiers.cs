/*
 * Modifier keys as bit flags so they combine; for example, Control | Shift is 2 + 4 = 6.
 */
using System;

namespace ZenriDex.Core.Keyboard
{
    [Flags]
    public enum KeyModifiers
    {
        None = 0,
        Alt = 1,
        Control = 2,
        Shift = 4,
        Windows = 8
    }
}
