/*
 * Sets whether a topmost command toggles the state, forces topmost, or forces the regular z-order.
 */
namespace ZenriDex.Core.Commands.Window
{
    public enum TopmostMode
    {
        None = 0,
        Toggle = 1,
        Topmost = 2,
        Regular = 3
    }
}
