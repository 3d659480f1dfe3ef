using System.Runtime.InteropServices;

namespace ZenriDex.Core.Native.VirtualDesktops.Interop
{
    /// <summary>
    /// A top-level window as the shell sees it. It is only handed back to the shell, so none of
    /// its methods is declared.
    /// </summary>
    [ComImport]
    [Guid("372E1D3B-38D3-42E4-A15B-8AB2B178F513")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    internal interface IApplicationView
    {
    }
}
