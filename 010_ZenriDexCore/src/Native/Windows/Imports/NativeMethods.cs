/*
 * Declares the user32 entry points that the window layer calls. Every entry point that takes or
 * returns text uses Unicode, so StringBuilder buffers are sized in characters. These are bare
 * declarations: callers get the raw return value, and any check of it is up to them.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;

namespace ZenriDex.Core.Native.Windows.Imports
{
    /// <summary>
    /// The user32 calls behind the window layer and the Companion's registered messages.
    /// </summary>
    public static class NativeMethods
    {
        /// <summary>
        /// EnumWindows calls it once per top-level window; returning false stops the enumeration
        /// early.
        /// </summary>
        public delegate bool EnumWindowsProc(IntPtr handle, IntPtr parameter);

        /// <summary>
        /// Passed as the flags to SetLayeredWindowAttributes so that its alpha argument is applied.
        /// </summary>
        public const uint LayeredWindowAlpha = 0x2;

        [DllImport("user32.dll")]
        public static extern int GetSystemMetrics(SystemMetric metric);

        /// <summary>
        /// The same name gives the same id in every process.
        /// </summary>
        [DllImport("user32.dll", CharSet = CharSet.Unicode)]
        public static extern int RegisterWindowMessage(string name);

        /// <summary>
        /// Adds a message to, or removes it from, the process's list of messages accepted from
        /// lower-integrity processes.
        /// </summary>
        [DllImport("user32.dll")]
        public static extern bool ChangeWindowMessageFilter(uint message, ChangeWindowMessageFilterExAction action);

        [DllImport("user32.dll")]
        public static extern bool EnumWindows(EnumWindowsProc callback, IntPtr parameter);

        /// <summary>
        /// Like EnumWindows, but for the top-level windows of one desktop handle.
        /// </summary>
        [DllImport("user32.dll")]
        public static extern bool EnumDesktopWindows(IntPtr desktop, EnumWindowsProc callback, IntPtr parameter);

        [DllImport("user32.dll")]
        public static extern IntPtr GetForegroundWindow();

        /// <summary>
        /// The system may refuse to bring the window forward, and the call then returns false.
        /// </summary>
        [DllImport("user32.dll")]
        public static extern bool SetForegroundWindow(IntPtr handle);

        [DllImport("user32.dll")]
        public static extern IntPtr GetShellWindow();

        [DllImport("user32.dll")]
        public static extern IntPtr GetDesktopWindow();

        /// <summary>
        /// Either argument may be null to match any class or any title.
        /// </summary>
        [DllImport("user32.dll", CharSet = CharSet.Unicode)]
        public static extern IntPtr FindWindow(string className, string title);

        /// <summary>
        /// A handle can be reused after its window is destroyed, so true means only that some
        /// window has this handle.
        /// </summary>
        [DllImport("user32.dll")]
        public static extern bool IsWindow(IntPtr handle);

        [DllImport("user32.dll")]
        public static extern bool IsWindowVisible(IntPtr handle);

        /// <summary>
        /// Screen coordinates, with the frame included.
        /// </summary>
        [DllImport("user32.dll")]
        public static extern bool GetWindowRect(IntPtr handle, out NativeRectangle rectangle);

        /// <summary>
        /// Client coordinates, so Left and Top are 0 and Right and Bottom give the size.
        /// </summary>
        [DllImport("user32.dll")]
        public static extern bool GetClientRect(IntPtr handle, out NativeRectangle rectangle);

        /// <summary>
        /// Width and height are sizes, not right and bottom edges. Flags such as NoZOrder make the
        /// system ignore insertAfter.
        /// </summary>
        [DllImport("user32.dll")]
        public static extern bool SetWindowPos(IntPtr handle, IntPtr insertAfter, int x, int y, int width, int height, ShowWindowPosition flags);

        [DllImport("user32.dll")]
        public static extern bool ShowWindow(IntPtr handle, WindowShowStyle style);

        [DllImport("user32.dll")]
        public static extern bool GetWindowPlacement(IntPtr handle, ref WindowPlacement placement);

        [DllImport("user32.dll", CharSet = CharSet.Unicode)]
        public static extern int GetWindowTextLength(IntPtr handle);

        /// <summary>
        /// Copies at most capacity minus one characters, followed by a terminating null.
        /// </summary>
        [DllImport("user32.dll", CharSet = CharSet.Unicode)]
        public static extern int GetWindowText(IntPtr handle, StringBuilder text, int capacity);

        [DllImport("user32.dll", CharSet = CharSet.Unicode)]
        public static extern int GetClassName(IntPtr handle, StringBuilder className, int capacity);

        /// <summary>
        /// Reads 32-bit values such as the style bits; SetWindowLong returns the value it replaces.
        /// </summary>
        [DllImport("user32.dll")]
        public static extern int GetWindowLong(IntPtr handle, GetWindowLongIndex index);

        [DllImport("user32.dll")]
        public static extern int SetWindowLong(IntPtr handle, GetWindowLongIndex index, int value);

        /// <summary>
        /// Returns the id of the thread that created the window and gives the process id through
        /// the out parameter.
        /// </summary>
        [DllImport("user32.dll")]
        public static extern uint GetWindowThreadProcessId(IntPtr handle, out uint processId);

        [DllImport("user32.dll")]
        public static extern IntPtr GetAncestor(IntPtr handle, GetAncestorFlag flag);

        /// <summary>
        /// PostMessage queues the message and returns at once; SendMessage waits until the window
        /// procedure has handled it and returns its result.
        /// </summary>
        [DllImport("user32.dll", CharSet = CharSet.Unicode)]
        public static extern bool PostMessage(IntPtr handle, uint message, IntPtr wParam, IntPtr lParam);

        [DllImport("user32.dll", CharSet = CharSet.Unicode)]
        public static extern IntPtr SendMessage(IntPtr handle, uint message, IntPtr wParam, IntPtr lParam);

        /// <summary>
        /// A window property stores one pointer-sized value under a name on one window.
        /// </summary>
        [DllImport("user32.dll", CharSet = CharSet.Unicode)]
        public static extern bool SetProp(IntPtr handle, string name, IntPtr value);

        [DllImport("user32.dll", CharSet = CharSet.Unicode)]
        public static extern IntPtr GetProp(IntPtr handle, string name);

        [DllImport("user32.dll", CharSet = CharSet.Unicode)]
        public static extern IntPtr RemoveProp(IntPtr handle, string name);

        /// <summary>
        /// The window needs the layered extended style. Alpha runs from 0, fully transparent, to
        /// 255, opaque.
        /// </summary>
        [DllImport("user32.dll")]
        public static extern bool SetLayeredWindowAttributes(IntPtr handle, uint colorKey, byte alpha, uint flags);
    }
}
