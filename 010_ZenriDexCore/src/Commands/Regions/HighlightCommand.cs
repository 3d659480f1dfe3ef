/*
 * Shows region rectangles on screen for a set time and then removes them. With no Monitor, it uses
 * the region service's current Regions. With a Monitor, it rebuilds the rectangles for each
 * matching monitor by dividing that monitor's working area with the splits of its active region.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Drawing;
using System.Linq;
using System.Threading.Tasks;
using ZenriDex.Core.Native.Windows;
using ZenriDex.Core.Regions;

namespace ZenriDex.Core.Commands.Regions
{
    [CommandImplementation("regions:highlight")]
    internal class HighlightCommand : CommandBase<HighlightCommand.Request, HighlightCommand.Result>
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

        protected override async Task<Result> Execute(Request request)
        {
            IList<Rectangle> regions = _regionService.Regions;

            if (!string.IsNullOrWhiteSpace(request.Monitor))
            {
                regions = Native.Monitor.AttachedMonitors.Filter(request.Monitor).SelectMany(monitor =>
                {
                    var activeRegion = _regionService.GetActiveRegionForMonitor(monitor);
                    return _regionParser.DivideAreaIntoRectangles(monitor.WorkingArea, (activeRegion as ZenriDex.Core.Settings.SplitRegionConfiguration).Splits);
                }).ToList();
            }

            // ToList forces every Highlight call to run now, before the wait. It keeps the
            // disposables so each one can be disposed afterwards.
            var disposables = regions.Select(r => _highlighter.Highlight(r)).ToList();
            // ConfigureAwait(false) lets the disposal loop continue without returning to the
            // caller's synchronisation context.
            await Task.Delay(request.Timeout).ConfigureAwait(false);
            foreach (var disposable in disposables)
            {
                disposable.Dispose();
            }

            return new Result();
        }

        public class Request : CommandRequest
        {
            [Parameter(DefinitionType = typeof(MonitorsArgumentDefinition))]
            public string? Monitor { get; set; }

            public override string CommandName { get; set; } = "regions:highlight";

            /// <summary>
            /// Milliseconds passed to Task.Delay. The attribute declares 250 to 5000 as the allowed
            /// range, with 1000 as the default.
            /// </summary>
            [Parameter]
            [Range(250, 5000)]
            public int Timeout { get; set; } = 1000;
        }

        public class Result : CommandResult
        {
        }
    }
}
