/*
 * Implements window:center, which moves a window to the middle of a monitor. It takes the window
 * from the request or falls back to the foreground window, refuses windows that a compatibility
 * shim ignores, and takes the monitor from the request or from the window's current monitor. It
 * then hands both to the window's CenterIn. Every lookup failure ends in an ArgumentException, and
 * the result carries no data.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Serilog;
using ZenriDex.Core.Native;
using ZenriDex.Core.Native.Windows;
using ZenriDex.Core.Native.Windows.Imports;
using ZenriDex.Core.Shims;
using ZenriDex.Core.Settings;

namespace ZenriDex.Core.Commands.Window
{
    [CommandImplementation("window:center")]
    internal class CenterCommand : CommandBase<CenterCommand.Request, CenterCommand.Result>
    {
        private readonly ISystemWindowManager _windowManager;
        private readonly ILogger _log;
        private readonly ICompatibilityShimsManager _compatibilityShims;

        public CenterCommand(ISystemWindowManager windowManager, ILogger log, ICompatibilityShimsManager compatibilityShims)
        {
            _windowManager = windowManager;
            _log = log;
            _compatibilityShims = compatibilityShims;
        }

        /// <summary>
        /// Runs synchronously and wraps the empty result in a completed task, so awaiting callers
        /// never yield here.
        /// </summary>
        protected override Task<Result> Execute(Request request)
        {
            var window = string.IsNullOrWhiteSpace(request.Window)
                ? _windowManager.ForegroundWindow
                : _windowManager.SearchWindow(request.Window);

            // Reached when the search finds nothing or no window is in the foreground.
            if (window == null)
            {
                throw new ArgumentException("Could not find window matching " + request.Window);
            }

            // Checked before any move, so shim-ignored windows are never repositioned.
            if (_compatibilityShims.IsIgnoredWindow(window))
            {
                throw new ArgumentException("The chosen window is ignored by a compatibility shim, and cannot be moved.");
            }

            _log.Verbose("Found window {WindowHandle}: {WindowTitle}", window.Handle, window.Title);

            // A blank Monitor centers the window on the monitor it already occupies.
            var monitor = string.IsNullOrWhiteSpace(request.Monitor)
                ? Native.Monitor.FromWindow(window)
                : Native.Monitor.AttachedMonitors.Find(request.Monitor, null);

            if (monitor == null)
            {
                throw new ArgumentException("Could not find monitor matching " + request.Monitor);
            }

            _log.Verbose("Centering window {WindowHandle} in {Monitor}", window.Handle, monitor.FriendlyName);
            window.CenterIn(monitor);
            return Task.FromResult(new Result());
        }

        public class Request : CommandRequest
        {
            public override string CommandName { get; set; } = "window:center";

            /// <summary>
            /// Blank means the window's own monitor.
            /// </summary>
            [Parameter(DefinitionType = typeof(MonitorArgumentDefinition))]
            public string Monitor { get; set; }

            [Parameter(DefinitionType = typeof(WindowArgumentDefinition))]
            public string Window { get; set; }
        }

        public class Result : CommandResult
        {
        }
    }
}
