/*
 * A few window message numbers, used by name instead of raw uint codes.
 */
namespace ZenriDex.Core.Native.Windows.Imports
{
    public enum WindowMessage : uint
    {
        DisplayChange = 0x007E,
        SettingChange = 0x001A,
        GetIcon = 0x007F,
        EnterSizeMove = 0x0231,
        ExitSizeMove = 0x0232
    }
}
