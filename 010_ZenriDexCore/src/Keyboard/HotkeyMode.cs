/*
 * Selects which hotkey scheme is in use; Windows10 is the zero default.
 */
namespace ZenriDex.Core.Keyboard
{
    public enum HotkeyMode
    {
        Windows10 = 0,
        WindowsOld = 1,
        Custom = 2
    }
}
