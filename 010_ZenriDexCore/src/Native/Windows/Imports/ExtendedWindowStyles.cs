/*
 * Extended window style bits as a flags enum, so styles combine with bitwise OR; for example,
 * TopMost | ToolWindow is 0x08 | 0x80 = 0x88.
 */
using System;

namespace ZenriDex.Core.Native.Windows.Imports
{
    [Flags]
    public enum ExtendedWindowStyles : uint
    {
        AcceptFiles = 0x00000010,
        AppWindow = 0x00040000,
        ClientEdge = 0x00000200,
        Composited = 0x02000000,
        ContextHelp = 0x00000400,
        ControlParent = 0x00010000,
        DialogModalFrame = 0x00000001,
        Layered = 0x00080000,
        LayoutRTL = 0x00400000,
        /// <summary>
        /// Left, LTRReading and RightScrollbar are all zero. HasFlag is true for them on every
        /// value, so their absence cannot be tested that way.
        /// </summary>
        Left = 0x00000000,
        LeftScrollbar = 0x00004000,
        LTRReading = 0x00000000,
        MDIChild = 0x00000040,
        NoActivate = 0x08000000,
        NoInheritLayout = 0x00100000,
        NoParentNotify = 0x00000004,
        NoRedirectionBitmap = 0x00200000,
        Right = 0x00001000,
        RightScrollbar = 0x00000000,
        RTLReading = 0x00002000,
        StaticEdge = 0x00020000,
        ToolWindow = 0x00000080,
        TopMost = 0x00000008,
        Transparent = 0x00000020,
        WindowEdge = 0x00000100
    }
}
