/*
 * Carries the desktops before and after a switch. VirtualDesktopNotification makes them as fresh
 * wrappers, so compare them with Equals.
 */
using System;

namespace ZenriDex.Core.Native.VirtualDesktops
{
    public class VirtualDesktopCurrentChangedEventArgs : EventArgs
    {
        public VirtualDesktopCurrentChangedEventArgs(VirtualDesktop oldDesktop, VirtualDesktop newDesktop)
        {
            OldDesktop = oldDesktop;
            NewDesktop = newDesktop;
        }

        public VirtualDesktop OldDesktop { get; }

        public VirtualDesktop NewDesktop { get; }
    }
}
