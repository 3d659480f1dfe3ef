/*
 * Names the windows a UI command can target; None, the zero value, means no window.
 */
namespace ZenriDex.Core.Commands.UI
{
    public enum UIWindow
    {
        None = 0,
        Settings = 1,
        ChangeRegions = 2
    }
}
