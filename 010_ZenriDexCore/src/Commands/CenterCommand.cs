/*
 * Handles the "center" command by finding a target window and a target monitor, then moving the
 * window into the middle of that monitor's working area. With no window query it uses the
 * foreground window; otherwise it searches for a window by the query. With no monitor query it
 * uses the monitor that holds the window; otherwise it looks the query up among attached monitors.
 * If either lookup fails, it throws ArgumentException before moving anything. The work runs
 * synchronously and returns an already completed task with an empty result.
 */
using System;
using System.Threading.Tasks;
using MahApps.Metro.IconPacks;
using ZenriDex.Core.Native;
using ZenriDex.Core.Native.Windows;
using ZenriDex.Core.Native.Windows.Imports;
using ZenriDex.Core.Regions;
using Serilog;

namespace ZenriDex.Core.Commands
{
    [Command(Name, PackIconModernKind.ArrangeSendY)]
    class CenterCommand : ICommand<CenterCommand.Request, CenterCommand.Result>
    {
        /// <summary>
        /// Both the Command attribute and the request's default CommandName use this constant, so
        /// the two always carry the same text.
        /// </summary>
        public const string Name = "center";

        private readonly ISystemWindowManager _windowManager;
        private readonly ILogger _log;
        
        public CenterCommand(ISystemWindowManager windowManager, ILogger log)
        {
            _windowManager = windowManager;
            _log = log;
        }

        /// <summary>
        /// Only the Core application part may run this command; every other part gets false.
        /// </summary>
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

            _log.Verbose("Found window {WindowHandle}: {WindowTitle}", window.Handle, window.Title);
            var monitor = string.IsNullOrWhiteSpace(request.Monitor)
                ? Monitor.FromWindow(window)
                : Monitor.AttachedMonitors.Find(request.Monitor);

            if (monitor == null)
            {
                throw new ArgumentException($"Could not find monitor matching {request.Monitor}");
            }

            _log.Verbose("Centering window {WindowHandle} in {Monitor}", window.Handle, monitor.FriendlyName);
            // The window is centered in the monitor's WorkingArea, not in its full bounds.
            window.CenterIn(monitor.WorkingArea);

            return Task.FromResult(new Result());
        }
        
        public class Request : CommandRequest
        {
            public override string CommandName { get; set; } = Name;

            [Parameter(DefinitionType = typeof(MonitorArgumentDefinition))]
            public string Monitor { get; set; }
            
            [Parameter(DefinitionType = typeof(WindowArgumentDefinition))]
            public string Window { get; set; }
        }

        public class Result : ICommandResult
        {
        }
    }
}
