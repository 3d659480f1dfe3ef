/*
 * Enumerates four hotkey groups, numbered 0 to 3 in declaration order.
 */
using System.Windows.Forms;

namespace ZenriDex.Hotkeys
{
    public enum HotkeyGroup
    {
        Movement,
        MovementAlternate,
        Swap,
        Miscellaneous
    }
}
