/*
 * Window style bits as a flags enum; Overlapped and Tiled are zero, so HasFlag is true for them on
 * every value.
 */
using System;

namespace ZenriDex.Core.Native.Windows.Imports
{
    [Flags]
    public enum WindowStyles : uint
    {
        Overlapped = 0x00000000,
        Popup = 0x80000000,
        Child = 0x40000000,
        Minimize = 0x20000000,
        Visible = 0x10000000,
        Disabled = 0x08000000,
        ClipSiblings = 0x04000000,
        ClipChildren = 0x02000000,
        Maximize = 0x01000000,
        /// <summary>
        /// Caption is Border | DialogFrame (0x00800000 | 0x00400000), so HasFlag(Caption) needs
        /// both bits, and a window with only Border fails it.
        /// </summary>
        Caption = 0x00C00000,
        Border = 0x00800000,
        DialogFrame = 0x00400000,
        VerticalScroll = 0x00200000,
        HorizontalScroll = 0x00100000,
        SystemMenu = 0x00080000,
        ThickFrame = 0x00040000,
        Group = 0x00020000,
        TabStop = 0x00010000,
        /// <summary>
        /// MinimizeBox equals Group and MaximizeBox equals TabStop; Iconic equals Minimize and
        /// SizeBox equals ThickFrame.
        /// </summary>
        MinimizeBox = 0x00020000,
        MaximizeBox = 0x00010000,
        Tiled = 0x00000000,
        Iconic = 0x20000000,
        SizeBox = 0x00040000
    }
}
