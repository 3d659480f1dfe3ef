/*
 * Action for changing a window's message filter: reset, allow, or disallow.
 */
namespace ZenriDex.Core.Native.Windows.Imports
{
    public enum ChangeWindowMessageFilterExAction : uint
    {
        Reset = 0,
        Allow = 1,
        Disallow = 2
    }
}
