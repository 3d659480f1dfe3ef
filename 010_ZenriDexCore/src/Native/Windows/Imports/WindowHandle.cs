/*
 * Special z-order anchor values; Topmost and NotTopmost are negative, -1 and -2.
 */
namespace ZenriDex.Core.Native.Windows.Imports
{
    public enum WindowHandle
    {
        Top = 0,
        Bottom = 1,
        Topmost = -1,
        NotTopmost = -2
    }
}
