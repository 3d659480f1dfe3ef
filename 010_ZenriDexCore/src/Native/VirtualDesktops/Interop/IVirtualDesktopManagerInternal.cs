/*
 * The shell's desktop manager, obtained in VirtualDesktop.Connect; it lists, switches and finds
 * adjacent desktops and moves views between them. Calls go by slot, so declaration order must
 * match the native vtable.
 */
using System;
using System.Runtime.InteropServices;

namespace ZenriDex.Core.Native.VirtualDesktops.Interop
{
    [ComImport]
    [Guid("F31574D6-B682-4CDC-BD56-1827860ABEC6")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    internal interface IVirtualDesktopManagerInternal
    {
        int GetCount();

        void MoveViewToDesktop(IApplicationView view, IVirtualDesktop desktop);

        bool CanViewMoveDesktops(IApplicationView view);

        IVirtualDesktop GetCurrentDesktop();

        /// <summary>
        /// Without PreserveSig, a failure HRESULT here surfaces as a COMException, unlike
        /// GetAdjacentDesktop.
        /// </summary>
        void GetDesktops(out IObjectArray desktops);

        /// <summary>
        /// A failure HRESULT when there is no desktop that way.
        /// </summary>
        [PreserveSig]
        int GetAdjacentDesktop(IVirtualDesktop from, AdjacentDesktop direction, out IVirtualDesktop desktop);

        void SwitchDesktop(IVirtualDesktop desktop);
    }
}
