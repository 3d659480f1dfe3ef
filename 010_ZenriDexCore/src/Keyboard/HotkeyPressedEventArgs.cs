/*
 * Event data naming the key combination of a pressed hotkey.
 */
using System;
using System.Windows.Forms;

namespace ZenriDex.Core.Keyboard
{
    public class HotkeyPressedEventArgs : EventArgs
    {
        public KeyboardCombination Hotkey { get; set; }
    }
}
