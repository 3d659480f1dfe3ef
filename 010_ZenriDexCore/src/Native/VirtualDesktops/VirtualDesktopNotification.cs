/*
 * Receives the shell's calls once VirtualDesktop.EnableRaisingEvents registers it. Each native
 * desktop is wrapped in a new VirtualDesktop, and creation, destruction and switches are forwarded
 * to the matching static event.
 */
using ZenriDex.Core.Native.VirtualDesktops.Interop;

namespace ZenriDex.Core.Native.VirtualDesktops
{
    /// <summary>
    /// Called by the shell; turns its notifications into VirtualDesktop's events.
    /// </summary>
    internal class VirtualDesktopNotification : IVirtualDesktopNotification
    {
        public void VirtualDesktopCreated(IVirtualDesktop desktop)
            => VirtualDesktop.RaiseCreated(new VirtualDesktop(desktop));

        /// <summary>
        /// Left empty, but these methods must stay declared in this order so that the vtable slots
        /// line up with the calls the shell makes.
        /// </summary>
        public void VirtualDesktopDestroyBegin(IVirtualDesktop destroyed, IVirtualDesktop fallback)
        {
        }

        public void VirtualDesktopDestroyFailed(IVirtualDesktop destroyed, IVirtualDesktop fallback)
        {
        }

        /// <summary>
        /// Each wrapper's constructor calls GetId on the native desktop it is given.
        /// </summary>
        public void VirtualDesktopDestroyed(IVirtualDesktop destroyed, IVirtualDesktop fallback)
            => VirtualDesktop.RaiseDestroyed(new VirtualDesktop(destroyed), new VirtualDesktop(fallback));

        public void ViewVirtualDesktopChanged(IApplicationView view)
        {
        }

        public void CurrentVirtualDesktopChanged(IVirtualDesktop oldDesktop, IVirtualDesktop newDesktop)
            => VirtualDesktop.RaiseCurrentChanged(new VirtualDesktop(oldDesktop), new VirtualDesktop(newDesktop));
    }
}
