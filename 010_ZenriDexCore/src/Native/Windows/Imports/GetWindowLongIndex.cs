/*
 * Negative indexes that select the window's id, style, or extended style value.
 */
namespace ZenriDex.Core.Native.Windows.Imports
{
    public enum GetWindowLongIndex
    {
        Id = -12,
        Style = -16,
        ExtendedStyle = -20
    }
}
