/*
 * Declares per-window compatibility checks over a collection of shims. It also declares marking a
 * window as ignored, setting a named temporary flag on a window that is returned as an
 * IDisposable, and refreshing the shims asynchronously.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using ZenriDex.Core.Native.Windows;

namespace ZenriDex.Core.Shims
{
    public interface ICompatibilityShimsManager
    {
        ICollection<Shim> Shims { get; }

        bool IsIgnoredWindow(ISystemWindow window);

        void IgnoreWindow(ISystemWindow window);

        bool WindowEmulatesMaximize(ISystemWindow window);

        bool CanSubclassWindow(ISystemWindow window);

        IDisposable SetTemporaryFlag(ISystemWindow window, string flag);

        Task UpdateShimsAsync();
    }
}
