/*
 * Implements window:expand, which pushes one side of a window outward to the nearest snapping
 * edge. It gathers candidate edges from visible windows, monitor working areas and regions, as the
 * To flags select. It keeps lines parallel to the moving side and moves that side to the closest
 * one in the direction derived from the side, ignoring any line it already touches. Unlike
 * contraction there is no minimum-size check, and when no edge qualifies the window is left alone.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Threading.Tasks;
using Serilog;
using ZenriDex.Core.Keyboard;
using ZenriDex.Core.Native;
using ZenriDex.Core.Native.Windows;
using ZenriDex.Core.Regions;
using ZenriDex.Core.Settings;

namespace ZenriDex.Core.Commands.Window
{
    [CommandImplementation("window:expand")]
    internal class ExpandCommand : CommandBase<ExpandCommand.Request, ExpandCommand.Result>
    {
        private readonly ISystemWindowManager _windowManager;
        private readonly ILogger _logger;
        private readonly IRegionService _regionService;

        public ExpandCommand(ISystemWindowManager windowManager, ILogger logger, IRegionService regionService)
        {
            _windowManager = windowManager;
            _logger = logger;
            _regionService = regionService;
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

            // The handle is logged as eight hexadecimal digits.
            _logger.Debug("Expand command using window {WindowHandle}: {WindowTitle} from query {Query}.", window.Handle.ToString("X8"), window.Title, request.Window);

            bool isHorizontal = request.Edge == Side.Left || request.Edge == Side.Right;
            bool isVertical = request.Edge == Side.Top || request.Edge == Side.Bottom;

            // Stays 0 if Edge is not one of the four sides.
            int movingEdgePosition = 0;
            switch(request.Edge)
            {
                case Side.Top: movingEdgePosition = window.Position.Top; break;
                case Side.Bottom: movingEdgePosition = window.Position.Bottom; break;
                case Side.Left: movingEdgePosition = window.Position.Left; break;
                case Side.Right: movingEdgePosition = window.Position.Right; break;
            }

            var edges = new List<Rectangle>();

            if (request.To.HasFlag(SnapTo.Window))
            {
                edges.AddRange(_windowManager.GetVisibleWindowEdges(window));
            }

            if (request.To.HasFlag(SnapTo.Screen))
            {
                edges.AddRange(Native.Monitor.AttachedMonitors.SelectMany(m => m.WorkingArea.ToEdges()));
            }

            if (request.To.HasFlag(SnapTo.Region))
            {
                edges.AddRange(_regionService.Regions.SelectMany(r => r.ToEdges()));
            }

            // Converts by underlying numeric value, so each Side selects the Direction member with
            // the same number; reordering either enum changes the search direction.
            var resizeDirection = (Direction)request.Edge;

            // Same selection as contraction: zero-width lines for Left or Right and zero-height
            // lines for Top or Bottom, narrowed by InDirection, nearest first, with distance 0
            // dropped. Example: a right side at x 900 and kept lines at 900, 1000 and 1280 give
            // distances 0, 100 and 380, so the side moves to 1000.
            var nearestEdge = edges
                .Where(
                    e => ( isHorizontal && e.Left == e.Right ) || ( isVertical && e.Top == e.Bottom )
                )
                .InDirection(movingEdgePosition, resizeDirection)
                .OrderBy(e => Math.Abs(( isHorizontal ? e.Left : e.Top ) - movingEdgePosition ))
                .Where(e => Math.Abs(( isHorizontal ? e.Left : e.Top ) - movingEdgePosition ) > 0)
                .FirstOrDefault();

            // With no edge ahead, the window stays as it is.
            if (nearestEdge.IsEmpty)
            {
                return Task.FromResult(new Result());
            }

            // Each case replaces only the moving coordinate through FromLTRB and keeps the other
            // three.
            switch(request.Edge)
            {
                case Side.Top:
                    window.Position = Rectangle.FromLTRB(
                        window.Position.Left,
                        nearestEdge.Top,
                        window.Position.Right,
                        window.Position.Bottom
                    );
                    break;

                case Side.Bottom:
                    // For the zero-height edge, Bottom and Top are the same value.
                    window.Position = Rectangle.FromLTRB(
                        window.Position.Left,
                        window.Position.Top,
                        window.Position.Right,
                        nearestEdge.Bottom
                    );
                    break;

                case Side.Left:
                    window.Position = Rectangle.FromLTRB(
                        nearestEdge.Left,
                        window.Position.Top,
                        window.Position.Right,
                        window.Position.Bottom
                    );
                    break;
                
                case Side.Right:
                    window.Position = Rectangle.FromLTRB(
                        window.Position.Left,
                        window.Position.Top,
                        nearestEdge.Right,
                        window.Position.Bottom
                    );
                    break;
            }

            return Task.FromResult(new Result());
        }

        public class Request : CommandRequest
        {
            public override string CommandName { get; set; } = "window:expand";

            [Parameter(DefinitionType = typeof(WindowArgumentDefinition))]
            public string Window { get; set; }

            [Parameter]
            public Side Edge { get; set; }

            /// <summary>
            /// Defaults to window and screen edges; region edges count only with the Region flag.
            /// </summary>
            [Parameter(DefinitionType = typeof(EnumArgumentDefinition<SnapTo>))]
            public SnapTo To { get; set; } = SnapTo.Window | SnapTo.Screen;
        }

        public class Result : CommandResult
        {
        }
    }
}
