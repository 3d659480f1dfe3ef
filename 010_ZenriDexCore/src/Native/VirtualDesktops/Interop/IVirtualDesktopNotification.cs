using System.Runtime.InteropServices;

namespace ZenriDex.Core.Native.VirtualDesktops.Interop
{
    /// <summary>
    /// Implemented here and registered with IVirtualDesktopNotificationService; the shell calls it.
    /// Method order must match the native vtable exactly.
    /// </summary>
    [ComImport]
    [Guid("C179334C-4295-40D3-BEA1-C654D965605A")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    internal interface IVirtualDesktopNotification
    {
        void VirtualDesktopCreated(IVirtualDesktop desktop);

        void VirtualDesktopDestroyBegin(IVirtualDesktop destroyed, IVirtualDesktop fallback);

        void VirtualDesktopDestroyFailed(IVirtualDesktop destroyed, IVirtualDesktop fallback);

        void VirtualDesktopDestroyed(IVirtualDesktop destroyed, IVirtualDesktop fallback);

        void ViewVirtualDesktopChanged(IApplicationView view);

        void CurrentVirtualDesktopChanged(IVirtualDesktop oldDesktop, IVirtualDesktop newDesktop);
    }
}
