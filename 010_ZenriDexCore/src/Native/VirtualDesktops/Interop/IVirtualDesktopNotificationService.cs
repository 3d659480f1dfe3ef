/*
 * COM interface, reached through IUnknown, for subscribing to virtual desktop notifications.
 * Register returns a uint cookie, which Unregister takes to end that subscription.
 */
using System.Runtime.InteropServices;

namespace ZenriDex.Core.Native.VirtualDesktops.Interop
{
    [ComImport]
    [Guid("0cd45e71-d927-4f15-8b0a-8fef525337bf")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    internal interface IVirtualDesktopNotificationService
    {
        uint Register(IVirtualDesktopNotification notification);

        void Unregister(uint cookie);
    }
}
