/*
 * Implements window:contract, which pulls one side of a window inward to the nearest snapping
 * edge. It collects candidate edges from other visible windows, monitor working areas and regions,
 * as the To flags request. It keeps only lines parallel to the moving side and picks the closest
 * one in the direction opposite that side, ignoring any line the side already sits on. The side
 * moves there only if the window stays larger than the system minimum size; otherwise, or when no
 * edge is found, the window is left unchanged.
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
using ZenriDex.Core.Native.Windows.Imports;
using ZenriDex.Core.Regions;
using ZenriDex.Core.Settings;

namespace ZenriDex.Core.Commands.Window
{
    [CommandImplementation("window:contract")]
    internal class ContractCommand : CommandBase<ContractCommand.Request, ContractCommand.Result>
    {
        private readonly ISystemWindowManager _windowManager;
        private readonly ILogger _logger;
        private readonly IRegionService _regionService;

        public ContractCommand(ISystemWindowManager windowManager, ILogger logger, IRegionService regionService)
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

            // The handle is logged as eight hexadecimal digits, so a handle of 0x1A2B logs as
            // 00001A2B.
            _logger.Debug("Contract command using window {WindowHandle}: {WindowTitle} from query {Query}.", window.Handle.ToString("X8"), window.Title, request.Window);

            // Left and Right move along the x axis, Top and Bottom along the y axis; at most one
            // of the two flags is true.
            bool isHorizontal = request.Edge == Side.Left || request.Edge == Side.Right;
            bool isVertical = request.Edge == Side.Top || request.Edge == Side.Bottom;

            // Coordinate of the side being moved; it stays 0 if Edge is none of the four sides.
            int movingEdgePosition = 0;
            switch(request.Edge)
            {
                case Side.Top: movingEdgePosition = window.Position.Top; break;
                case Side.Bottom: movingEdgePosition = window.Position.Bottom; break;
                case Side.Left: movingEdgePosition = window.Position.Left; break;
                case Side.Right: movingEdgePosition = window.Position.Right; break;
            }

            // Only zero-width or zero-height rectangles survive the filter below, so edges are
            // expected as lines.
            var edges = new List<Rectangle>();

            if (request.To.HasFlag(SnapTo.Window))
            {
                edges.AddRange(_windowManager.GetVisibleWindowEdges(window));
            }

            // Monitor edges come from working areas rather than full monitor bounds.
            if (request.To.HasFlag(SnapTo.Screen))
            {
                edges.AddRange(Native.Monitor.AttachedMonitors.SelectMany(m => m.WorkingArea.ToEdges()));
            }

            if (request.To.HasFlag(SnapTo.Region))
            {
                edges.AddRange(_regionService.Regions.SelectMany(r => r.ToEdges()));
            }

            // Contracting moves a side toward the window's interior, so each side maps to the
            // opposite direction: Left moves right, Top moves down.
            var resizeDirection = Direction.Up;

            switch(request.Edge)
            {
                case Side.Left: resizeDirection = Direction.Right; break;
                case Side.Right: resizeDirection = Direction.Left; break;
                case Side.Top: resizeDirection = Direction.Down; break;
                case Side.Bottom: resizeDirection = Direction.Up; break;
            }

            // Keeps vertical lines (Left equals Right) for a horizontal move and horizontal lines
            // for a vertical one, narrows them with InDirection, sorts by distance from the moving
            // side, and drops distance 0 so the line the side already sits on is skipped. Example:
            // with the left side at x 300 and kept lines at 300, 420 and 600, the distances are 0,
            // 120 and 300, so 420 is picked. An empty sequence yields a default Rectangle.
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

            // System minimum window size from GetSystemMetrics; the new extent must exceed these
            // values to be applied.
            int minimumWindowWidth = NativeMethods.GetSystemMetrics(SystemMetric.MinimumWindowWidth);
            int minimumWindowHeight = NativeMethods.GetSystemMetrics(SystemMetric.MinimumWindowHeight);

            switch(request.Edge)
            {
                case Side.Top:
                    // The resulting height is Bottom minus the new top. With Bottom 800, an edge
                    // at 700 and a minimum of, say, 38, the height of 100 exceeds 38 and the top
                    // moves to 700. A failed check leaves the window unchanged without error.
                    if(window.Position.Bottom - nearestEdge.Top > minimumWindowHeight)
                    {
                        window.Position = Rectangle.FromLTRB(
                            window.Position.Left,
                            nearestEdge.Top,
                            window.Position.Right,
                            window.Position.Bottom
                        );
                    }
                    break;

                case Side.Bottom:
                    // The edge is a zero-height line, so its Bottom equals its Top.
                    if(nearestEdge.Bottom - window.Position.Top > minimumWindowHeight)
                    {
                        window.Position = Rectangle.FromLTRB(
                            window.Position.Left,
                            window.Position.Top,
                            window.Position.Right,
                            nearestEdge.Bottom
                        );
                    }
                    break;

                case Side.Left:
                    // Same check on the x axis: the new width is Right minus the edge's x.
                    if(window.Position.Right - nearestEdge.Left > minimumWindowWidth)
                    {
                        window.Position = Rectangle.FromLTRB(
                            nearestEdge.Left,
                            window.Position.Top,
                            window.Position.Right,
                            window.Position.Bottom
                        );
                    }
                    break;
                
                case Side.Right:
                    // Right equals Left for the zero-width edge picked here.
                    if(nearestEdge.Right - window.Position.Left > minimumWindowWidth) {
                        window.Position = Rectangle.FromLTRB(
                            window.Position.Left,
                            window.Position.Top,
                            nearestEdge.Right,
                            window.Position.Bottom
                        );
                    }
                    break;
            }

            return Task.FromResult(new Result());
        }

        public class Request : CommandRequest
        {
            public override string CommandName { get; set; } = "window:contract";

            [Parameter(DefinitionType = typeof(WindowArgumentDefinition))]
            public string Window { get; set; }

            /// <summary>
            /// Selects both the moving side and, through the switches, which window coordinate
            /// changes.
            /// </summary>
            [Parameter]
            public Side Edge { get; set; }

            /// <summary>
            /// Defaults to window and screen edges; region edges join only when the Region flag is
            /// set.
            /// </summary>
            [Parameter]
            public SnapTo To { get; set; } = SnapTo.Window | SnapTo.Screen;
        }

        public class Result : CommandResult
        {
        }
    }
}
