using System;
using System.Runtime.InteropServices;

namespace ZenriDex.Core.Native.VirtualDesktops.Interop
{
    /// <summary>
    /// Method order must match the native vtable; only the methods up to the one called are
    /// declared.
    /// </summary>
    [ComImport]
    [Guid("1841C6D7-4F9D-42C0-AF41-8747538F10E5")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    internal interface IApplicationViewCollection
    {
        int GetViews(out IObjectArray views);

        int GetViewsByZOrder(out IObjectArray views);

        int GetViewsByAppUserModelId(string id, out IObjectArray views);

        int GetViewForHwnd(IntPtr handle, out IApplicationView view);
    }
}
