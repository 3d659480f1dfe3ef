/*
 * Opens a window's native system menu at the mouse pointer, using the user32 menu functions. Each
 * entry is enabled or greyed from the window's state and the caller's flags. The chosen entry is
 * returned rather than dispatched, then handed back to the window as a WM_SYSCOMMAND message.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Interop;
using ZenriDex.Core.Native.Windows;

namespace ZenriDex.UI.Helpers
{
    public static class SystemMenuHelper
    {
        /// <summary>
        /// Flags for EnableMenuItem: zero enables the entry, and MF_GRAYED disables and dims it.
        /// </summary>
        private const uint MF_ENABLED = 0;
        private const uint MF_GRAYED = 1;
        /// <summary>
        /// With this flag, TrackPopupMenuEx returns the chosen entry's identifier instead of
        /// sending it as a message.
        /// </summary>
        private const uint TPM_RETURNCMD = 0x0100;
        private const uint WM_SYSCOMMAND = 0x0112;
        /// <summary>
        /// Standard system-command identifiers of the system menu's entries.
        /// </summary>
        private const uint SC_SIZE = 0xF000;
        private const uint SC_MOVE = 0xF010;
        private const uint SC_MINIMIZE = 0xF020;
        private const uint SC_MAXIMIZE = 0xF030;
        private const uint SC_RESTORE = 0xF120;

        /// <summary>
        /// Shows the window's system menu at the cursor, its entries enabled as the window's state and
        /// the given permissions allow, and carries out the entry chosen.
        /// </summary>
        public static void ShowSystemMenu(Window window, bool allowMaximize, bool allowMinimize)
        {
            var handle = new WindowInteropHelper(window).Handle;
            // Passing false gets the window's current menu to change, not a reset one.
            var menu = GetSystemMenu(handle, false);
            var maximized = window.WindowState == WindowState.Maximized;
            // For a maximized window only Restore, and Minimize when allowed, stay enabled; Move,
            // Size and Maximize are greyed.
            Enable(menu, SC_RESTORE, maximized);
            Enable(menu, SC_MOVE, !maximized);
            // Size also needs a resizable window.
            Enable(menu, SC_SIZE, !maximized && window.ResizeMode != ResizeMode.NoResize);
            Enable(menu, SC_MINIMIZE, allowMinimize);
            Enable(menu, SC_MAXIMIZE, allowMaximize && !maximized);

            var cursor = System.Windows.Forms.Cursor.Position;
            // Zero means the menu was dismissed without a choice.
            var command = TrackPopupMenuEx(menu, TPM_RETURNCMD, cursor.X, cursor.Y, handle, IntPtr.Zero);
            if (command != 0)
            {
                SystemWindowManager.Current.FromHandle(handle).PostMessage(WM_SYSCOMMAND, new IntPtr(command));
            }
        }

        private static void Enable(IntPtr menu, uint command, bool enabled) =>
            EnableMenuItem(menu, command, enabled ? MF_ENABLED : MF_GRAYED);

        [DllImport("user32.dll")]
        private static extern IntPtr GetSystemMenu(IntPtr hWnd, bool bRevert);

        [DllImport("user32.dll")]
        private static extern bool EnableMenuItem(IntPtr hMenu, uint uIDEnableItem, uint uEnable);

        [DllImport("user32.dll")]
        private static extern int TrackPopupMenuEx(IntPtr hMenu, uint uFlags, int x, int y, IntPtr hWnd, IntPtr lptpm);
    }
}
