using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using ZenriDex.Core.Keyboard;
using ZenriDex.Core.Native.Windows.Imports;

namespace ZenriDex.Core.Native.Windows
{
    public static class SystemWindowExtensions
    {
        /// <summary>
        /// See <see cref="SystemWindowSearch"/> for the query.
        /// </summary>
        public static bool Matches(this ISystemWindow window, string query) => SystemWindowSearch.Parse(query).Matches(window);

        public static bool HasProperty(this ISystemWindow window, string name) => window.GetProperty(name) != 0;

        public static bool IsMaximized(this ISystemWindow window) => window.Styles.HasFlag(WindowStyles.Maximize);

        /// <summary>
        /// The property is removed again when the result is disposed.
        /// </summary>
        public static IDisposable SetTemporaryProperty(this ISystemWindow window, string name, int value)
        {
            window.SetProperty(name, value);
            return new Disposable(() => window.RemoveProperty(name));
        }

        /// <summary>
        /// Keeps the window's size and puts it in the middle of the monitor's working area.
        /// </summary>
        public static void CenterIn(this ISystemWindow window, Monitor monitor)
        {
            var area = monitor.WorkingArea;
            var size = window.Position.Size;
            window.Position = new Rectangle(
                area.Left + (area.Width - size.Width) / 2,
                area.Top + (area.Height - size.Height) / 2,
                size.Width,
                size.Height);
        }

        /// <summary>
        /// A visible window that fills the region exactly, as one placed there does.
        /// </summary>
        public static bool IsInRegion(this ISystemWindow window, Rectangle region) => window.Visible && window.Position == region;

        /// <summary>
        /// Alpha 255 leaves the window opaque, 0 makes it invisible.
        /// </summary>
        public static void SetWindowTransparency(this ISystemWindow window, byte alpha)
        {
            window.ExtendedStyles |= ExtendedWindowStyles.Layered;
            NativeMethods.SetLayeredWindowAttributes(window.Handle, 0, alpha, NativeMethods.LayeredWindowAlpha);
        }

        /// <summary>
        /// A window that fills its whole monitor hides every other window there once it is on top.
        /// </summary>
        public static bool WillCompletelyCoverOtherWindowsIfGainsFocus(this ISystemWindow window)
        {
            var monitor = Monitor.FromWindow(window);
            return monitor != null && window.Position.Contains(monitor.WorkingArea);
        }

        /// <summary>
        /// Windows lying that way from the rectangle: both of their edges across the direction are
        /// on that side (or level). With no direction, the windows overlapping it.
        /// </summary>
        public static IEnumerable<ISystemWindow> InDirection(this IEnumerable<ISystemWindow> windows, Rectangle from, Direction direction)
        {
            return windows.Where(window =>
            {
                var position = window.Position;
                switch (direction)
                {
                    case Direction.Up: return position.Top <= from.Top && position.Bottom <= from.Bottom;
                    case Direction.Down: return position.Top >= from.Top && position.Bottom >= from.Bottom;
                    case Direction.Left: return position.Left <= from.Left && position.Right <= from.Right;
                    case Direction.Right: return position.Left >= from.Left && position.Right >= from.Right;
                    default: return position.IntersectsWith(from);
                }
            });
        }
    }
}
