/*
 * Wraps native window handles as SystemWindow objects for the desktop's top-level windows. Single
 * windows come through FromHandle, which first checks that the handle still names a window. Lists
 * come through List, which collects every handle that a native enumeration passes to its callback.
 * Windows and DesktopWindows enumerate again on each access and return a new list each time.
 */
using System;
using System.Collections.Generic;
using ZenriDex.Core.Native.Windows.Imports;

namespace ZenriDex.Core.Native.Windows
{
    /// <summary>
    /// The desktop's top-level windows, listed front to back.
    /// </summary>
    public class SystemWindowManager : ISystemWindowManager
    {
        public static SystemWindowManager Current { get; } = new SystemWindowManager();

        public ISystemWindow ForegroundWindow
        {
            get => FromHandle(NativeMethods.GetForegroundWindow());
            // A null value sends the zero handle to SetForegroundWindow.
            set => NativeMethods.SetForegroundWindow(value?.Handle ?? IntPtr.Zero);
        }

        public IEnumerable<ISystemWindow> Windows => List(callback => NativeMethods.EnumWindows(callback, IntPtr.Zero));

        public IEnumerable<ISystemWindow> DesktopWindows => List(callback => NativeMethods.EnumDesktopWindows(IntPtr.Zero, callback, IntPtr.Zero));

        public ISystemWindow ShellWindow => FromHandle(NativeMethods.GetShellWindow());

        public ISystemWindow DesktopWindow => FromHandle(NativeMethods.GetDesktopWindow());

        /// <summary>
        /// Null when the handle names no window (anymore).
        /// </summary>
        public ISystemWindow FromHandle(IntPtr handle) => NativeMethods.IsWindow(handle) ? new SystemWindow(handle) : null;

        public ISystemWindow FindWindow(string className, string title) => FromHandle(NativeMethods.FindWindow(className, title));

        private static IList<ISystemWindow> List(Func<NativeMethods.EnumWindowsProc, bool> enumerate)
        {
            var windows = new List<ISystemWindow>();
            // The callback returns true so the enumeration runs to the end. Handles are wrapped
            // here without the IsWindow check that FromHandle makes.
            enumerate((handle, parameter) =>
            {
                windows.Add(new SystemWindow(handle));
                return true;
            });
            return windows;
        }
    }
}
