/*
 * A counted list of COM objects handed back by the shell. GetAt fetches one item by zero-based
 * index, as the interface that riid names.
 */
using System;
using System.Runtime.InteropServices;

namespace ZenriDex.Core.Native.VirtualDesktops.Interop
{
    [ComImport]
    [Guid("92CA9DCD-5622-4BBA-A805-5E9F541BD8C9")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    internal interface IObjectArray
    {
        void GetCount(out int count);

        void GetAt(int index, ref Guid riid, [MarshalAs(UnmanagedType.Interface)] out object item);
    }
}
