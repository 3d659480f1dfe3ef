/*
 * Implements window:cycle-position, which steps a window through a list of relative placements on
 * a monitor. The list comes from a named grid preset or from the Positions text; it is parsed into
 * relative rectangles and scaled to the monitor's working area. If the window's current rectangle
 * equals one entry, the next entry is chosen, wrapping to the first; otherwise the first is
 * chosen. A Number overrides both choices. The move itself goes through the window operations
 * accessor.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using ZenriDex.Core.Native;
using ZenriDex.Core.Native.Windows;
using ZenriDex.Core.Regions;
using ZenriDex.Core.Shims;

namespace ZenriDex.Core.Commands.Window
{
    [CommandImplementation("window:cycle-position")]
    internal class CyclePositionCommand : CommandBase<CyclePositionCommand.Request, CyclePositionCommand.Result>
    {
        private readonly ISystemWindowManager _windowManager;
        private readonly ICompatibilityShimsManager _compatibilityShims;
        private readonly IZenriDexWindowOperationsAccessor _zenridexAccessor;

        /// <summary>
        /// Each preset holds entries separated by "|", each with four comma-separated values, where
        /// "%" marks a share of the working area. Top and Bottom have two entries; the other
        /// presets have three.
        /// </summary>
        private readonly IDictionary<GridPosition, string> _presets
            = new Dictionary<GridPosition, string>
            {
                { GridPosition.TopLeft, "0,0,50%,50%|0,0,33.333333%,50%|0,0,66.666666%,50%" },
                { GridPosition.Top, "0,0,100%,50%|33.333333%,0,33.333333%,50%" },
                { GridPosition.TopRight, "50%,0,50%,50%|66.666666%,0,33.333333%,50%|33.333333%,0,66.666666%,50%" },

                { GridPosition.Left, "0,0,50%,100%|0,0,33.333333%,100%|0,0,66.666666%,100%" },
                { GridPosition.Center, "0,0,100%,100%|33.333333%,0,33.333333%,100%|25%,0,50%,100%" },
                { GridPosition.Right, "50%,0,50%,100%|66.666666%,0,33.333333%,100%|33.333333%,0,66.666666%,100%" },

                { GridPosition.BottomLeft, "0,50%,50%,50%|0,50%,33.333333%,50%|0,50%,66.666666%,50%" },
                { GridPosition.Bottom, "0,50%,100%,50%|33.333333%,50%,33.333333%,50%" },
                { GridPosition.BottomRight, "50%,50%,50%,50%|66.666666%,50%,33.333333%,50%|33.333333%,50%,66.666666%,50%" },
            };

        public CyclePositionCommand(
            ISystemWindowManager windowManager,
            ICompatibilityShimsManager compatibilityShims,
            IZenriDexWindowOperationsAccessor zenridexAccessor
        )
        {
            _windowManager = windowManager;
            _compatibilityShims = compatibilityShims;
            _zenridexAccessor = zenridexAccessor;
        }

        protected override Task<Result> Execute(Request request)
        {
            var window = string.IsNullOrWhiteSpace(request.Window)
                ? _windowManager.ForegroundWindow
                : _windowManager.SearchWindow(request.Window);

            if (window == null)
            {
                throw new ArgumentException("Could not find window matching " + request.Window);
            }

            if (_compatibilityShims.IsIgnoredWindow(window))
            {
                throw new ArgumentException("The chosen window is ignored by a compatibility shim, and cannot be moved.");
            }

            var didSpecifyMonitor = !string.IsNullOrWhiteSpace(request.Monitor);
            // A blank Monitor uses the monitor currently holding the window, so cycling stays on
            // that screen.
            var monitor = !didSpecifyMonitor
                ? Native.Monitor.FromWindow(window)
                : Native.Monitor.AttachedMonitors.Find(request.Monitor, null);

            if (monitor == null)
            {
                throw new ArgumentException("Could not find monitor matching " + request.Monitor);
            }

            // Preset wins over Positions when both are given; a Preset with no entry in the table
            // makes the indexer throw KeyNotFoundException.
            var positions = request.Preset.HasValue
                ? _presets[request.Preset.Value]
                : request.Positions;

            if (positions == null)
            {
                throw new ArgumentException("Neither the Positions nor the Preset parameter was supplied. At least one is required.");
            }

            // Relative entries become absolute rectangles against the working area, so percentages
            // follow the targeted monitor.
            var rectangles = ParseRectangleInput(positions)
                .Select(p => p.ToAbsolute(monitor.WorkingArea))
                .ToList();

            // Reached when Positions holds only separators, such as "|", or is an empty string.
            if (rectangles.Count == 0)
            {
                throw new ArgumentException("The Positions parameter holds no position.");
            }

            // IndexOf compares exact rectangles. With 3 entries and the window on entry 1, (1 + 1)
            // % 3 gives 2; on entry 2 it wraps to 0. When no entry matches, IndexOf returns -1 and
            // (-1 + 1) % 3 gives 0, the first entry.
            var targetIndex = ( rectangles.IndexOf(window.Position) + 1 ) % rectangles.Count;
            if (targetIndex == -1)
            {
                targetIndex = 0;
            }

            // An explicit Number bypasses cycling and picks an entry directly, wrapped by the
            // count: 4 with 3 entries selects entry 1, and -1 the last entry.
            if (request.Number.HasValue)
            {
                targetIndex = (request.Number.Value % rectangles.Count + rectangles.Count) % rectangles.Count;
            }

            _zenridexAccessor
                .For(window)
                .MoveToRectangle(rectangles[targetIndex]);

            return Task.FromResult(new Result());
        }

        /// <summary>
        /// Splits on "|" and drops empty pieces, so "a||b" and a trailing "|" are accepted. Any
        /// piece that TryParse rejects aborts the whole call with an ArgumentException that names
        /// the piece and passes the full input as the parameter name.
        /// </summary>
        private ICollection<RelativeRectangle> ParseRectangleInput(string input)
        {
            return input.Split(new[]{ '|' }, StringSplitOptions.RemoveEmptyEntries)
                .Select(
                    part =>
                    {
                        if (!RelativeRectangle.TryParse(
                            part, out RelativeRectangle result))
                        {
                            throw new ArgumentException("Invalid relative rectangle input: '" + part + "'", input);
                        }
                        return result;
                    })
                .ToList();
        }

        public class Request : CommandRequest
        {
            public override string CommandName { get; set; } = "window:cycle-position";

            [Parameter(DefinitionType = typeof(MonitorArgumentDefinition))]
            public string Monitor { get; set; }

            [Parameter(DefinitionType = typeof(WindowArgumentDefinition))]
            public string Window { get; set; }

            [Parameter]
            public string Positions { get; set; }

            /// <summary>
            /// Nullable, so leaving it unset falls back to Positions.
            /// </summary>
            [Parameter]
            public GridPosition? Preset { get; set; }

            /// <summary>
            /// Nullable; when null, the cycling index is used.
            /// </summary>
            [Parameter]
            public int? Number { get; set; }
        }

        public class Result : CommandResult
        {
        }
    }
}
