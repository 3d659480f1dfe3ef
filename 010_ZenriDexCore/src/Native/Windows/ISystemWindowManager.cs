/*
 * Entry point for native windows: get or set the foreground window, enumerate all windows or the
 * desktop windows, reach the shell and desktop windows, and find a window by handle or by class
 * and title.
 */
using System;
using System.Collections.Generic;

namespace ZenriDex.Core.Native.Windows
{
    public interface ISystemWindowManager
    {
        ISystemWindow ForegroundWindow { get; set; }

        IEnumerable<ISystemWindow> Windows { get; }

        IEnumerable<ISystemWindow> DesktopWindows { get; }

        ISystemWindow ShellWindow { get; }

        ISystemWindow DesktopWindow { get; }

        ISystemWindow FromHandle(IntPtr handle);

        ISystemWindow FindWindow(string className, string title);
    }
}
