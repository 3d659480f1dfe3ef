/*
 * Contract for finding windows: enumerate all or desktop windows, get or set the foreground
 * window, and look one up by handle, point, or class and title.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

namespace ZenriDex.Native
{
    interface IWindowManager
    {
        ISystemWindow ForegroundWindow { get; set; }
        IEnumerable<ISystemWindow> Windows { get; }
        IEnumerable<ISystemWindow> DesktopWindows { get; }
        ISystemWindow ShellWindow { get; }

        ISystemWindow FromHandle(IntPtr handle);
        ISystemWindow FromPoint(Point pt);
        ISystemWindow FindWindow(string className, string title);
    }
}
