/*
 * Registers keyboard combinations as hotkeys, raises HotkeyPressed when one fires, clears
 * registrations, and checks whether a combination is free to use.
 */
using System;

namespace ZenriDex.Core.Keyboard
{
    public interface IHotkeyManager
    {
        event EventHandler<HotkeyPressedEventArgs> HotkeyPressed;

        void RegisterHotkey(KeyboardCombination combination);

        void Clear();

        HotkeyAvailability IsCombinationAvailable(KeyboardCombination combination);
    }
}
