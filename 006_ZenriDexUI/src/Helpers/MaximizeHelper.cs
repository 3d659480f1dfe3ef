using System;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Interop;
using ZenriDex.Core.Native;
using ZenriDex.Core.Native.Windows;

namespace ZenriDex.UI.Helpers
{
    public static class MaximizeHelper
    {
        private const int WM_GETMINMAXINFO = 0x0024;

        /// <summary>
        /// A window without a frame maximizes over its whole monitor, taskbar included, and past its
        /// edges: this answers WM_GETMINMAXINFO with the work area of the window's monitor. The window
        /// must have its handle (be loaded).
        /// </summary>
        public static void FixMaximizedBorders(Window window)
        {
            HwndSource.FromHwnd(new WindowInteropHelper(window).Handle).AddHook(
                (IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled) =>
                {
                    if (msg == WM_GETMINMAXINFO && Monitor.FromWindow(SystemWindowManager.Current.FromHandle(hwnd)) is Monitor monitor)
                    {
                        // MINMAXINFO holds points of two ints: ptReserved, ptMaxSize, then
                        // ptMaxPosition, which is relative to the monitor.
                        var work = monitor.WorkingArea;
                        Marshal.WriteInt32(lParam, 8, work.Width);
                        Marshal.WriteInt32(lParam, 12, work.Height);
                        Marshal.WriteInt32(lParam, 16, work.Left - monitor.Bounds.Left);
                        Marshal.WriteInt32(lParam, 20, work.Top - monitor.Bounds.Top);
                    }

                    return IntPtr.Zero;
                });
        }
    }
}
