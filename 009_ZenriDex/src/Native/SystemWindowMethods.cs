using System;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Runtime.ConstrainedExecution;
using Microsoft.Win32;
using System.Linq;
using System.Threading;

namespace ZenriDex.Native
{
    #region Flags

    /// <summary>
    /// Describes which window properties to change using the SetWindowPos() function 
    /// and describes other aspects of how the function changes the size, position, and Z order of the window.
    /// 
    /// http://msdn.microsoft.com/library/default.asp?url=/library/en-us/winui/winui/windowsuserinterface/windowing/windows/windowreference/windowfunctions/setwindowpos.asp
    /// </summary>
    [Flags]
    public enum ShowWindowPosition : uint
    {
        /// <summary>
        /// If the calling thread and the thread that owns the window are attached to different input queues, 
        /// the system posts the request to the thread that owns the window. 
        /// This prevents the calling thread from blocking its execution while other threads process the request. 
        /// </summary>
        AsyncWindowPos = 0x4000,
        DeferErase = 0x2000,
        DrawFrame = 0x0020,
        /// <summary>
        /// DrawFrame and FrameChanged share a bit, as do NoOwnerZOrder and NoReposition, so both
        /// names test the same flag.
        /// </summary>
        FrameChanged = 0x0020,
        HideWindow = 0x0080,
        NoActivate = 0x0010,
        NoCopyBits = 0x0100,
        NoMove = 0x0002,
        NoOwnerZOrder = 0x0200,
        NoRedraw = 0x0008,
        NoReposition = 0x0200,
        NoSendChanging = 0x0400,
        NoSize = 0x0001,
        NoZOrder = 0x0004,
        ShowWindow = 0x0040,
    }

    #endregion

    #region WindowPlacement struct

    public struct WindowPlacement
    {
        /// <summary>
        /// Length must hold the struct size before the native call reads or fills it.
        /// </summary>
        public int Length;
        public int Flags;
        public WindowShowStyle ShowCmd;
        public Pointapi MinPosition;
        public Pointapi MaxPosition;
        /// <summary>
        /// NormalPosition is the restored size and place, kept even while the window is minimized
        /// or maximized.
        /// </summary>
        public Rectangle NormalPosition;
    }

    #endregion

    #region WindowPosition struct

    /// <summary>
    /// Matches the WINDOWPOS layout, so the field order must stay as it is for marshalling.
    /// </summary>
    public struct WindowPosition
    {
        /// <summary>
        /// The HWND_TOP constant is defined in winuser.h as (HWND)0, which is all zeros.
        /// </summary>
        public IntPtr hwnd, hwndInsertAfter;
        public int x, y, cx, cy;
        public ShowWindowPosition flags;
    }

    #endregion

    #region WindowStyles enum

    [Flags]
    public enum WindowStyles : uint
    {
        /// <summary>
        /// Overlapped is zero, so a HasFlag test for it is always true; test for Popup or Child
        /// instead.
        /// </summary>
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
        /// Caption is two bits, Border | DialogFrame, so a test must compare the whole mask, not
        /// just one bit.
        /// </summary>
        Caption = 0x00C00000,    // WS_BORDER | WS_DLGFRAME  
        Border = 0x00800000,
        DialogFrame = 0x00400000,
        VerticalScroll = 0x00200000,
        HorizontalScroll = 0x00100000,
        SystemMenu = 0x00080000,
        ThickFrame = 0x00040000,
        Group = 0x00020000,
        TabStop = 0x00010000,
        /// <summary>
        /// These share bits with Group and TabStop; which meaning holds depends on the window.
        /// </summary>
        MinimizeBox = 0x00020000,
        MaximizeBox = 0x00010000,
        Tiled = Overlapped,
        Iconic = Minimize,
        SizeBox = ThickFrame,
    }

    #endregion
}
