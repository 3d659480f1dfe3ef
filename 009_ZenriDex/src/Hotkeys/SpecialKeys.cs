using System;
using System.Windows.Forms;

namespace ZenriDex.Hotkeys
{
    /// <summary>
    /// Mouse button and hotkey to perform maximize/minimize action.
    /// </summary>
    [Flags]
    public enum SpecialKeys : uint
    {
        None = 0,
        /// <summary>
        /// Values follow the Win32 hotkey modifier bits, where Alt is 1 and Control is 2, so they
        /// are not in name order.
        /// </summary>
        Control = 2,
        Alt = 1,
        Shift = 4,
        Windows = 8
    }
}
