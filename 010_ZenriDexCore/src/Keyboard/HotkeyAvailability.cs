/*
 * Result of checking a key combination; Invalid is the zero default.
 */
namespace ZenriDex.Core.Keyboard
{
    public enum HotkeyAvailability
    {
        Invalid = 0,
        Available = 1,
        Overridable = 2,
        InUse = 3
    }
}
