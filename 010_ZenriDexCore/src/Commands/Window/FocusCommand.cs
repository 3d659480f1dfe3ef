/*
 * Picks a starting window, then moves keyboard focus away from it by direction. A monitor or
 * region query takes precedence for finding the start, then a window search, then the foreground
 * window. The starting window's bounds and monitor then drive the candidate search. For the four
 * planar directions, the nearest visible window on that side wins. In and Out pick an end of the
 * windows overlapping the start on the same monitor, and None refocuses the start itself.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using ZenriDex.Core.Keyboard;
using ZenriDex.Core.Native;
using ZenriDex.Core.Native.Windows;
using ZenriDex.Core.Native.Windows.Imports;
using ZenriDex.Core.Regions;
using RelativePoint = ZenriDex.Core.Regions.RelativePoint;
using Serilog;

namespace ZenriDex.Core.Commands.Window
{
	[CommandImplementation("window:focus")]
	internal class FocusCommand : CommandBase<FocusCommand.Request, FocusCommand.Result>
	{
		private readonly ISystemWindowManager _windowManager;
		private readonly ILogger _logger;
		private readonly IRegionService _regionService;

		public FocusCommand(ISystemWindowManager windowManager, ILogger logger, IRegionService regionService)
		{
			_windowManager = windowManager;
			_logger = logger;
			_regionService = regionService;
		}

		protected override Task<Result> Execute(Request request)
		{
			bool monitorMode = !string.IsNullOrWhiteSpace(request.Monitor);
			bool windowMode = !string.IsNullOrWhiteSpace(request.Window);
			bool regionMode = !string.IsNullOrWhiteSpace(request.Region);

			ISystemWindow window = null;
			Monitor monitor = null;

			if (regionMode || monitorMode)
			{
				// find all windows in the region (or monitor)

				if (monitorMode)
				{
					monitor = Monitor.AttachedMonitors.Find(request.Monitor);
					if (monitor == null)
					{
						throw new ArgumentException("Could not find monitor matching " + request.Monitor);
					}
				}
				else
				{
					// With only a region given, the monitor comes from the foreground window and
					// serves both to filter candidates and to turn the relative point into screen
					// coordinates.
					monitor = Monitor.FromWindow(_windowManager.ForegroundWindow);
				}

				var windowsInRegion =
					_windowManager.DesktopWindows
						.Where(w => w.Visible)
						.Where(w => w.Styles.HasFlag(WindowStyles.Border));

				if (monitor != null)
				{
					windowsInRegion = windowsInRegion.Where(w => Monitor.FromWindow(w) == monitor);
				}

				// A Region string that does not parse skips region filtering entirely, leaving
				// every visible bordered window on the monitor.
				if (RelativePoint.TryParse(request.Region, out RelativePoint point))
				{
					System.Drawing.Point actualPoint = point.ToPoint(monitor.WorkingArea);

					var selectedRegion = _regionService.Regions
					.FirstOrDefault(r => r.Contains(actualPoint));

					// Only windows whose bounds equal the region exactly survive. If no region
					// contains the point, selectedRegion is the default Rectangle, nothing
					// matches, and the throw below fires.
					windowsInRegion = windowsInRegion.Where(w => w.Position.Equals(selectedRegion));

					if (!windowsInRegion.Any())
					{
						throw new InvalidOperationException("No window found matching query in given region.");
					}
				}

				if (windowMode)
				{
					// The title or window class must equal the query in full, ignoring case; a
					// substring does not count.
					windowsInRegion = windowsInRegion
						.Where(w => w.Title.Equals(request.Window, StringComparison.InvariantCultureIgnoreCase) || w.WindowClass.Equals(request.Window, StringComparison.InvariantCultureIgnoreCase));
				}


				// Example: in monitor mode with a monitor that has no visible bordered windows and
				// no window query, this falls back to the foreground window, even if that window
				// sits on another monitor. With a window query, an empty result instead leads to
				// the throw below.
				if (!windowMode && !windowsInRegion.Any())
				{
					windowsInRegion = new[] { _windowManager.ForegroundWindow };
				}

				window = windowsInRegion.FirstOrDefault();
			}
			else if (windowMode)
			{
				window = _windowManager.SearchWindow(request.Window);

				monitor = window == null ? null : Monitor.FromWindow(window);
			}
			else
			{
				window = _windowManager.ForegroundWindow;

				monitor = window == null ? null : Monitor.FromWindow(window);
			}

			if (window == null)
			{
				throw new ArgumentException("Could not find a window matching the criteria");
			}

			_logger.Debug("Focus command using window {WindowHandle}: {WindowTitle} from query {Query}. Searching for windows in {Direction}",
				window.Handle.ToString("X8"), window.Title, request.Window, request.Direction);

			var position = window.Position;
			var center = position.GetCenter();

			// Candidates exclude the starting window, so a move never lands back on it.
			var windowsToSelectFrom =
				_windowManager.DesktopWindows
					.Where(w => w.Visible)
					.Where(w => w.Handle != window.Handle)
					.Where(w => w.Styles.HasFlag(WindowStyles.Border));

			switch (request.Direction)
			{
				case Direction3D.Left:
				case Direction3D.Right:
				case Direction3D.Up:
				case Direction3D.Down:					
					// The cast reuses the numeric value of Direction3D as a Direction. Among
					// windows on that side that are visible on screen and would not fully cover
					// others when raised, the one whose center is closest to the start's center
					// wins. With none, focus stays put.
					var nextWindow = windowsToSelectFrom
						.InDirection(position, (Direction)request.Direction)
						.Where(w => w.IsVisibleOnScreen())
						.Where(w => !w.WillCompletelyCoverOtherWindowsIfGainsFocus())
						.OrderBy(w => w.Position.GetCenter().Distance(center))
						.FirstOrDefault();

					if (nextWindow != null)
					{
						_windowManager.ForegroundWindow = nextWindow;
					}
					break;
				case Direction3D.In:
					// Overlap means any intersection with the starting window's bounds, limited to
					// windows on the same monitor as the start.
					var overlappingWindowsInDepthOrder = windowsToSelectFrom
						.Where(w => w.Position.IntersectsWith(position))
						.Where(w => Monitor.FromWindow(w).Equals(monitor));

					var topWindow = overlappingWindowsInDepthOrder.FirstOrDefault();
					var backWindow = overlappingWindowsInDepthOrder.LastOrDefault();

					// Focus moves to the first overlapping window, and the starting window is
					// placed in z-order relative to the last one without moving, resizing or
					// activating it; with none overlapping, focus stays put.
					if (topWindow != null)
					{
						_windowManager.ForegroundWindow = topWindow;
						window.SetPosition(System.Drawing.Rectangle.Empty,
							ShowWindowPosition.NoActivate | ShowWindowPosition.NoMove | ShowWindowPosition.NoSize, backWindow);
					}
					break;
				case Direction3D.Out:
					var overlappingWindows = windowsToSelectFrom
						.Where(w => w.Position.IntersectsWith(position))
						.Where(w => Monitor.FromWindow(w).Equals(monitor));

					// Out focuses the last overlapping window, the opposite end from the one In
					// focuses; with none overlapping, focus stays put.
					var lastWindow = overlappingWindows.LastOrDefault();
					if (lastWindow != null)
					{
						_windowManager.ForegroundWindow = lastWindow;
					}
					break;
				case Direction3D.None:
				default:
					// None, or any unlisted value, simply brings the starting window itself to the
					// foreground.
					_windowManager.ForegroundWindow = window;
					break;
			}

			return Task.FromResult(new Result());
		}

		public class Request : CommandRequest
		{
			public override string CommandName { get; set; } = "window:focus";
			[Parameter(DefinitionType = typeof(WindowArgumentDefinition))]
			public string Window { get; set; }
			[Parameter]
			public string Region { get; set; }
			[Parameter(DefinitionType = typeof(MonitorArgumentDefinition))]
			public string Monitor { get; set; }

			[Parameter]
			public Direction3D Direction { get; set; }
		}

		public class Result : CommandResult
		{
			
		}
	}
}
