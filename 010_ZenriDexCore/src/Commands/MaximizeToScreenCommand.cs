/*
 * Toggles a window between maximized and restored, optionally on a different monitor. The window
 * is the foreground window or a search result. If a monitor query names a monitor other than the
 * one holding the window, the window is first centered in that monitor's working area so that
 * maximizing happens there. Before maximizing, the window's current position is stored through the
 * ZenriDex extension; restoring stores nothing. Both show calls run while a temporary
 * compatibility flag is set on the window.
 */
using System;
using System.Threading.Tasks;
using MahApps.Metro.IconPacks;
using ZenriDex.Core.Native;
using ZenriDex.Core.Native.Windows;
using ZenriDex.Core.Native.Windows.Imports;
using ZenriDex.Core.Shims;

namespace ZenriDex.Core.Commands
{
    [Command("system_maximize", PackIconModernKind.HomeExpand)]
    class MaximizeToScreenCommand : ICommand<MaximizeToScreenCommand.Request, MaximizeToScreenCommand.Result>
    {
        private readonly ICompatibilityShimsManager _compatibilityShimsManager;
        private readonly ISystemWindowManager _windowManager;

        public MaximizeToScreenCommand(ICompatibilityShimsManager compatibilityShimsManager, ISystemWindowManager windowManager)
        {
            _compatibilityShimsManager = compatibilityShimsManager;
            _windowManager = windowManager;
        }

        public bool CanExecute(Communication.Messages.ApplicationPart part, Request request)
        {
            return part == Communication.Messages.ApplicationPart.Core;
        }

        public Task<Result> Execute(Request request)
        {
            var window = string.IsNullOrWhiteSpace(request.Window) ? 
                _windowManager.ForegroundWindow :
                _windowManager.SearchWindow(request.Window);

            if (window == null)
            {
                throw new ArgumentException($"Could not find window matching {request.Window}");
            }

            var currentMonitor = Monitor.FromWindow(window);
            var targetMonitor = string.IsNullOrWhiteSpace(request.Monitor)
                ? Monitor.FromWindow(window)
                : Monitor.AttachedMonitors.Find(request.Monitor);
            if (targetMonitor == null)
            {
                throw new ArgumentException($"Could not find monitor matching {request.Monitor}");
            }
            // Monitors are compared with Equals. An empty monitor query targets the current
            // monitor, so in that case the window is not moved.
            if (!targetMonitor.Equals(currentMonitor))
            {
                window.CenterIn(targetMonitor.WorkingArea);
            }

            // The flag lasts for the using block and is released by Dispose once the show call has
            // returned.
            using (_compatibilityShimsManager.SetTemporaryFlag(window, "ZENRIDEX_IGNORE"))
            {
                if (window.IsMaximized())
                {
                    window.Show(WindowShowStyle.Restore);
                }
                else
                {
                    // The position is read before maximizing, while the window still has its
                    // normal bounds.
                    window.ZenriDex().StorePosition(window.Position);
                    window.Show(WindowShowStyle.ShowMaximized);
                }
            }

            return Task.FromResult((Result)null);
        }

        public class Request : CommandRequest
        {
            public override string CommandName { get; set; } = "system_maximize";

            [Parameter(DefinitionType = typeof(WindowArgumentDefinition))]
            public string Window { get; set; }
            
            [Parameter(DefinitionType = typeof(MonitorArgumentDefinition))]
            public string Monitor { get; set; }
        }

        public class Result : ICommandResult
        {
        }
    }
}
