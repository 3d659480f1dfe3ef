/*
 * Sets how a settings-set command changes a value: toggle it, switch it on, or switch it off. None
 * is zero.
 */
namespace ZenriDex.Core.Commands.Settings
{
    public enum SetCommandMode
    {
        None = 0,
        Toggle = 1,
        On = 2,
        Off = 3
    }
}
