/*
 * Exception for a key combination that is already registered, with the combination text in its
 * message.
 */
using System;

namespace ZenriDex.Core.Keyboard
{
    public class HotkeyAlreadyRegisteredException : Exception
    {
        public HotkeyAlreadyRegisteredException(string combination)
            : base($"Hotkey combination already registered: {combination}")
        {
        }
    }
}
