using System;
using System.Collections.Generic;
using ZenriDex.Common;
using System.Drawing;

namespace ZenriDex
{
    class WindowManager
    {
        public const uint MF_EMULATE = 0x00000001;

        #region Singleton
        static WindowManager instance;
        WindowManager()
        {
        }

        public static WindowManager GetInstance()
        {
            if (instance == null)
                instance = new WindowManager();
            return instance;
        }
        #endregion

        public static bool IsMaximizable(IntPtr hwnd)
        {
            WindowManager.GetInstance();
            bool hasMaximizeBox = Win32.HasMaximizeBox(hwnd);
            if (!hasMaximizeBox)
                return false;

            return !CompatibilityShimsManager.GetInstance().IsIgnoredWindow(hwnd);
        }

        #region Enumerate windows
        static Rectangle currentRegion;
        static List<IntPtr> windowList;

        /// <summary>
        /// A window is listed only when its rectangle equals the region exactly.
        /// </summary>
        static bool EnumWindowsProc(IntPtr hWnd, IntPtr lParam)
        {
            if (Win32.GetWindowRectangle(hWnd) == currentRegion)
            {
                windowList.Add(hWnd);
            }
            return true;
        }

        /// <summary>
        /// Compares two IntPtrs by first converting them into integers.
        /// </summary>
        static int CompareIntPtr(IntPtr x, IntPtr y)
        {
            int a = x.ToInt32();
            int b = y.ToInt32();
            if (a < b)
                return -1;
            if (a > b)
                return 1;
            return 0;
        }

        /// <summary>
        /// Gets all visible windows in rectangle r from top to bottom.
        /// </summary>
        public static List<IntPtr> WindowsInRegion(Rectangle r)
        {
            // The results go through static fields, so two overlapping calls would share one list.
            currentRegion = r;
            windowList = new List<IntPtr>();
            Win32.EnumWindows(EnumWindowsProc, 0);
            // EnumWindows lists the windows from top to bottom, and the list keeps that order.
            return windowList;
        }
        #endregion
    }
}
