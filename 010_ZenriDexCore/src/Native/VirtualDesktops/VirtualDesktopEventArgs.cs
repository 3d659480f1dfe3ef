/*
 * Carries the desktop that a Created event is about, as a fresh wrapper.
 */
using System;

namespace ZenriDex.Core.Native.VirtualDesktops
{
    public class VirtualDesktopEventArgs : EventArgs
    {
        public VirtualDesktopEventArgs(VirtualDesktop source)
        {
            Source = source;
        }

        public VirtualDesktop Source { get; }
    }
}
