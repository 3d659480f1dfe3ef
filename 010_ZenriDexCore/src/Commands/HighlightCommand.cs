/*
 * Briefly outlines screen regions and then removes the outlines. Without a monitor query it
 * highlights every region the region service currently holds. With a query, it rebuilds the
 * regions for each matching monitor by splitting that monitor's working area according to its
 * active region configuration. Each highlight returns a disposable, and all of them are disposed
 * once the request's timeout has passed, which ends the display.
 */
using System.Linq;
using System.Threading.Tasks;
using MahApps.Metro.IconPacks;
using ZenriDex.Core.Native;
using ZenriDex.Core.Native.Windows;
using ZenriDex.Core.Regions;
using ZenriDex.Core.Settings;

namespace ZenriDex.Core.Commands
{
    [Command("highlight", PackIconModernKind.MonitorMultiple)]
    class HighlightCommand : ICommand<HighlightCommand.Request, HighlightCommand.Result>
    {
        private readonly IRegionService _regionService;
        private readonly RegionParser _regionParser;
        private readonly IRegionHighlightManager _highlighter;
        
        public HighlightCommand(IRegionService regionService, RegionParser regionParser, IRegionHighlightManager highlighter)
        {
            _regionService = regionService;
            _regionParser = regionParser;
            _highlighter = highlighter;
        }

        public bool CanExecute(Communication.Messages.ApplicationPart part, Request request)
        {
            return part == Communication.Messages.ApplicationPart.Core;
        }

        public async Task<Result> Execute(Request request)
        {
            var regions = _regionService.Regions;

            if (!string.IsNullOrWhiteSpace(request.Monitor))
            {
                regions = Monitor.AttachedMonitors.Filter(request.Monitor)
                    .SelectMany(monitor =>
                    {
                        var config = _regionService.GetActiveRegionForMonitor(monitor);
                        // The active configuration is used as a split configuration, and its
                        // Splits divide the monitor's working area into rectangles.
                        return _regionParser.DivideAreaIntoRectangles(monitor.WorkingArea, (config as SplitRegionConfiguration).Splits);
                    }).ToList();
            }

            // ToList starts every highlight now, before the delay; a deferred Select would only
            // run inside the foreach loop below.
            var disposables = regions
                .Select(r => _highlighter.Highlight(r))
                .ToList();
            
            // Because of ConfigureAwait(false), the disposal below may resume on a thread-pool
            // thread rather than on the caller's context.
            await Task.Delay(request.Timeout).ConfigureAwait(false);

            foreach (var disposable in disposables)
            {
                disposable.Dispose();
            }

            return new Result();
        }

        public class Request : CommandRequest
        {
            /// <summary>
            /// The default of 1000 ms applies when the request leaves Timeout unset. Task.Delay
            /// reads the value as milliseconds, and the Range attribute declares 250 to 5000.
            /// </summary>
            private int _timeout = 1000;

            public override string CommandName { get; set; } = "highlight";

            [Parameter(DefinitionType = typeof(MonitorsArgumentDefinition))]
            public string Monitor { get; set; }


            [Parameter]
            [System.ComponentModel.DataAnnotations.Range(250, 5000)]
            public int Timeout
            {
                get { return _timeout; }
                set { _timeout = value; }
            }
        }

        public class Result : ICommandResult
        {
        }
    }
}
