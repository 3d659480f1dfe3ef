/*
 * One shell desktop. GetId gives the Guid that VirtualDesktop reads once and uses for equality and
 * hashing.
 */
using System;
using System.Runtime.InteropServices;

namespace ZenriDex.Core.Native.VirtualDesktops.Interop
{
    [ComImport]
    [Guid("FF72FFDD-BE7E-43FC-9C03-AD81681E88E4")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    internal interface IVirtualDesktop
    {
        bool IsViewVisible(IApplicationView view);

        Guid GetId();
    }
}
