using System;

namespace ZenriDex.Core.Native.VirtualDesktops
{
    /// <summary>
    /// A destroyed desktop and the one that took its windows.
    /// </summary>
    public class VirtualDesktopFallbackEventArgs : EventArgs
    {
        public VirtualDesktopFallbackEventArgs(VirtualDesktop destroyed, VirtualDesktop fallback)
        {
            Destroyed = destroyed;
            Fallback = fallback;
        }

        public VirtualDesktop Destroyed { get; }

        public VirtualDesktop Fallback { get; }
    }
}
