/*
 * Compatibility policy values for an application view, from None through the screen-size and
 * scale-factor cases.
 */
namespace ZenriDex.Core.Native.VirtualDesktops.Interop
{
    internal enum ApplicationViewCompatibilityPolicy
    {
        None = 0,
        SmallScreen = 1,
        TabletSmallScreen = 2,
        VerySmallScreen = 3,
        HighScaleFactor = 4
    }
}
