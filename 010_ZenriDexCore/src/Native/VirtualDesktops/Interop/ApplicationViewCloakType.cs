/*
 * How an application view is cloaked: none, default, or by a virtual desktop.
 */
namespace ZenriDex.Core.Native.VirtualDesktops.Interop
{
    internal enum ApplicationViewCloakType
    {
        None = 0,
        Default = 1,
        VirtualDesktop = 2
    }
}
