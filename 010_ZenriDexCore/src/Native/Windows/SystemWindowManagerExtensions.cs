using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

namespace ZenriDex.Core.Native.Windows
{
    public static class SystemWindowManagerExtensions
    {
        /// <summary>
        /// The foreground window for "$current", else the frontmost desktop window the query
        /// matches (see <see cref="SystemWindowSearch"/>); null when none does.
        /// </summary>
        public static ISystemWindow SearchWindow(this ISystemWindowManager manager, string query)
        {
            if (string.Equals(query, "$current", StringComparison.OrdinalIgnoreCase))
            {
                return manager.ForegroundWindow;
            }

            var search = SystemWindowSearch.Parse(query);
            return manager.DesktopWindows.FirstOrDefault(search.Matches);
        }

        /// <summary>
        /// The four edges, as rectangles without width or height, of every other visible window.
        /// </summary>
        public static IEnumerable<Rectangle> GetVisibleWindowEdges(this ISystemWindowManager manager, ISystemWindow window)
        {
            return manager.DesktopWindows
                .Where(w => w.Visible && !w.Equals(window))
                .Select(w => w.Position)
                .SelectMany(p => new[]
                {
                    Rectangle.FromLTRB(p.Left, p.Top, p.Right, p.Top),
                    Rectangle.FromLTRB(p.Left, p.Top, p.Left, p.Bottom),
                    Rectangle.FromLTRB(p.Left, p.Bottom, p.Right, p.Bottom),
                    Rectangle.FromLTRB(p.Right, p.Top, p.Right, p.Bottom)
                });
        }
    }
}
