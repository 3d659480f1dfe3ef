using System;
using System.Collections.Generic;
using System.Linq;
using ZenriDex.Core.Commands;
using ZenriDex.Core.Native;
using ZenriDex.Core.Native.Windows;

namespace ZenriDex.Core
{
    public static class MonitorCollectionExtensions
    {
        /// <summary>
        /// "$current" is the given current monitor, or else the one showing the foreground window;
        /// a number is the monitor of that number (1 for \\.\DISPLAY1); anything else is a device
        /// name, friendly name or serial number, without regard to case. Null when none matches.
        /// </summary>
        public static Monitor Find(this ICollection<Monitor> monitors, string query, Monitor current = null)
        {
            if (string.IsNullOrWhiteSpace(query))
            {
                return null;
            }

            if (string.Equals(query, MonitorArgumentDefinition.Current, StringComparison.OrdinalIgnoreCase))
            {
                var foreground = SystemWindowManager.Current.ForegroundWindow;
                return current ?? (foreground != null ? Monitor.FromWindow(foreground) : monitors.FirstOrDefault(m => m.IsPrimary));
            }

            if (int.TryParse(query, out var number))
            {
                return monitors.FirstOrDefault(m => m.Number == number);
            }

            return monitors.FirstOrDefault(m => new[] { m.DeviceName, m.FriendlyName, m.SerialNumber }
                .Any(name => string.Equals(name, query, StringComparison.OrdinalIgnoreCase)));
        }

        /// <summary>
        /// Every monitor for "$all", else the one <see cref="Find"/> gives, if any.
        /// </summary>
        public static IEnumerable<Monitor> Filter(this ICollection<Monitor> monitors, string query)
        {
            if (string.Equals(query, MonitorArgumentDefinition.MonitorAll, StringComparison.OrdinalIgnoreCase))
            {
                return monitors;
            }

            var monitor = monitors.Find(query);
            return monitor == null ? Enumerable.Empty<Monitor>() : new[] { monitor };
        }
    }
}
