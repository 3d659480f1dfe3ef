using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace ZenriDex.Core.Keyboard
{
    /// <summary>
    /// Hotkeys on the low-level keyboard hook, which, unlike RegisterHotKey, also takes Windows'
    /// own combinations (Win+Arrows). A registered combination, pressed, raises HotkeyPressed and
    /// is swallowed.
    /// </summary>
    public class HotkeyManager : IHotkeyManager, IDisposable
    {
        private readonly HashSet<KeyboardCombination> _combinations = new HashSet<KeyboardCombination>();

        public event EventHandler<HotkeyPressedEventArgs> HotkeyPressed;

        public void RegisterHotkey(KeyboardCombination combination)
        {
            lock (_combinations)
            {
                if (!_combinations.Add(combination))
                {
                    throw new HotkeyAlreadyRegisteredException(combination.ToString());
                }

                // The hook is set while there is something to listen for.
                if (_combinations.Count == 1)
                {
                    KeyboardHook.KeyDown += KeyDown;
                }
            }
        }

        public void Clear()
        {
            lock (_combinations)
            {
                if (_combinations.Count > 0)
                {
                    KeyboardHook.KeyDown -= KeyDown;
                }

                _combinations.Clear();
            }
        }

        /// <summary>
        /// Windows keeps the combinations with the Windows key for itself, but the hook goes
        /// before it.
        /// </summary>
        public HotkeyAvailability IsCombinationAvailable(KeyboardCombination combination)
        {
            if (combination == null || combination.Key == Keys.None)
            {
                return HotkeyAvailability.Invalid;
            }

            lock (_combinations)
            {
                if (_combinations.Contains(combination))
                {
                    return HotkeyAvailability.InUse;
                }
            }

            return combination.Modifier.HasFlag(KeyModifiers.Windows) ? HotkeyAvailability.Overridable : HotkeyAvailability.Available;
        }

        public void Dispose() => Clear();

        private void KeyDown(object sender, ExtendedKeyEventArgs e)
        {
            // A modifier key on its own is no combination.
            if (!KeyboardCombination.TryParse(e.ToString(), out var pressed))
            {
                return;
            }

            lock (_combinations)
            {
                if (!_combinations.Contains(pressed))
                {
                    return;
                }
            }

            e.Handled = true;
            HotkeyPressed?.Invoke(this, new HotkeyPressedEventArgs { Hotkey = pressed });
        }
    }
}
