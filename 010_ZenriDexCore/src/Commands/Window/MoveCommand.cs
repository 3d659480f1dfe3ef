/*
 * Moves a window, found by query or else the foreground window, to a virtual desktop, a monitor,
 * the region under a relative point, or the nearest region in a direction. Execute checks the
 * window, any compatibility shim, the monitor, then the virtual desktop, which may switch desktops
 * and wait for regions to be rebuilt before any region lookup. Moving into a region goes through
 * the operations accessor, while a monitor-only move sets the position directly. If nothing
 * applies, an empty Result is returned.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Threading.Tasks;
using ZenriDex.Core.Keyboard;
using ZenriDex.Core.Native;
using ZenriDex.Core.Native.VirtualDesktops;
using ZenriDex.Core.Native.Windows;
using ZenriDex.Core.Regions;
using ZenriDex.Core.Shims;

namespace ZenriDex.Core.Commands.Window
{
	[CommandImplementation("window:move")]
	class MoveCommand : CommandBase<MoveCommand.Request, MoveCommand.Result>
	{
		readonly IRegionService _regionService;
		readonly ISystemWindowManager _windowManager;
		private readonly ICompatibilityShimsManager _compatibilityShims;
		private readonly IZenriDexWindowOperationsAccessor _zenridexAccessor;

		public MoveCommand(IRegionService regionService, ISystemWindowManager windowManager, ICompatibilityShimsManager compatibilityShims, IZenriDexWindowOperationsAccessor zenridexAccessor)
		{
			_regionService = regionService;
			_windowManager = windowManager;
			_compatibilityShims = compatibilityShims;
			_zenridexAccessor = zenridexAccessor;
		}

		protected override async Task<Result> Execute(Request request)
		{
			// A blank query means the foreground window; this flag also chooses which error text
			// is thrown when no window is found.
			var didUseDefaultWindow = string.IsNullOrWhiteSpace(request.Window);

			var window = didUseDefaultWindow
				? _windowManager.ForegroundWindow
				: _windowManager.SearchWindow(request.Window);

			if (window == null && didUseDefaultWindow) throw new ArgumentException("There is currently no foreground window.");
			if (window == null && !didUseDefaultWindow) throw new ArgumentException($"Could not find window matching '{request.Window}'.");

			if (_compatibilityShims.IsIgnoredWindow(window)) throw new ArgumentException($"The chosen window is ignored by a compatibility shim, and cannot be moved.");

			var didSpecifyMonitor = !string.IsNullOrWhiteSpace(request.Monitor);
			// Without a monitor query, the window's own monitor is used; its working area is where
			// a relative Region point is mapped.
			var monitor = !didSpecifyMonitor
				? Monitor.FromWindow(window)
				: Monitor.AttachedMonitors.Find(request.Monitor);

			if (monitor == null)
				throw new ArgumentException($"Could not find monitor matching '{request.Monitor}'.");

			if (VirtualDesktop.IsSupported && !string.IsNullOrEmpty(request.VirtualDesktop))
			{
				VirtualDesktop desktop;
				// A number of 1 or more is a 1-based desktop, e.g. "2" maps to index 1; anything
				// else is lowered and matched against the keyword constants.
				if (int.TryParse(request.VirtualDesktop, out var desktopNumber) && desktopNumber >= 1)
				{
					desktop = VirtualDesktop.FromIndex(desktopNumber - 1);
				}
				else
				{
					desktop = request.VirtualDesktop.ToLowerInvariant() switch
					{
						VirtualDesktopDefinition.Current => VirtualDesktop.Current,
						VirtualDesktopDefinition.Next => VirtualDesktop.Current.Next,
						VirtualDesktopDefinition.Previous => VirtualDesktop.Current.Previous,
						_ => throw new ArgumentOutOfRangeException(nameof(request.VirtualDesktop), $"Could not find virtual desktop #{request.VirtualDesktop}.")
					};
				}

				// When the target is another desktop, the window moves there and the view follows;
				// with separate regions per desktop, the method waits for one RegionsChanged so
				// later lookups see the new desktop's regions.
				if (desktop.Id != VirtualDesktop.Current.Id)
				{
					desktop.MoveWindow(window.Handle);
					desktop.Switch();

					if (_regionService.VirtualDesktopsHaveSeparateRegions)
					{
						await EventHelper.Once<EventArgs>(h => _regionService.RegionsChanged += h, h => _regionService.RegionsChanged -= h);
					}
				}

				if (string.IsNullOrWhiteSpace(request.Region) && string.IsNullOrWhiteSpace(request.Monitor) && request.Direction == Direction.None)
					return new Result {Position = window.Position, WindowHandle = window.Handle, WindowTitle = window.Title};
			}
			else if (!string.IsNullOrEmpty(request.VirtualDesktop))
			{
				throw new ArgumentException("Virtual desktops are only supported on Windows 10.");
			}

			Rectangle selectedRegion;
			// The point is mapped into the target monitor's working area and picks the first
			// region containing it; when none does, selectedRegion is Rectangle.Empty.
			if (RelativePoint.TryParse(request.Region, out var point))
			{
				var actualPoint = point.ToPoint(monitor.WorkingArea);
				selectedRegion = _regionService.Regions.FirstOrDefault(r => r.Contains(actualPoint));
			}
			else if (!string.IsNullOrWhiteSpace(request.Region))
			{
				throw new ArgumentException($"Could not parse region query '{request.Region}'");
			}
			else
			{
				// Without a Region, the search starts from the window itself; a maximized window
				// counts as its monitor's whole working area.
				selectedRegion = window.Position;

				if (window.IsMaximized())
				{
					var currentMonitor = Monitor.FromWindow(window);
					selectedRegion = currentMonitor.WorkingArea;
				}
			}

			var windowOperations = _zenridexAccessor.For(window);

			var center = selectedRegion.GetCenter();

			// Monitor-only move keeps the offset from the current monitor's top-left, clamped to
			// the target. E.g. offset (100,50), target at Left 1920, Right 3840, window 800 wide:
			// left = min(2020, 3040) = 2020.
			if (didSpecifyMonitor && string.IsNullOrEmpty(request.Region) && request.Direction == Direction.None)
			{
				var currentMonitor = Monitor.FromWindow(window);
				var offset = new Point(window.Position.Left - currentMonitor.Bounds.Left, window.Position.Top - currentMonitor.Bounds.Top);
				var newPosition = new Rectangle(
					Math.Min(monitor.Bounds.Left + offset.X, monitor.Bounds.Right - window.Position.Width),
					Math.Min(monitor.Bounds.Top + offset.Y, monitor.Bounds.Bottom - window.Position.Height),
					window.Position.Width,
					window.Position.Height);

				using (window.SetTemporaryProperty(WindowProperties.DisableTransparency, 1))
					window.Position = newPosition;

				return new Result {Position = newPosition, WindowHandle = window.Handle, WindowTitle = window.Title};
			}

			// The region holding the selection's center is the no-direction target and also where
			// swapped windows are sent.
			var rectForInitialSelection = _regionService.Regions.FirstOrDefault(r => r.Contains(center));

			// A window already filling that region falls through and, with no Direction, gets an
			// empty Result.
			if (rectForInitialSelection != Rectangle.Empty && rectForInitialSelection != window.Position && request.Direction == Direction.None)
			{
				windowOperations.MaximizeToRegion(rectForInitialSelection);
				return new Result {Position = rectForInitialSelection, WindowHandle = window.Handle, WindowTitle = window.Title};
			}
			else
			{
				if (request.Direction != Direction.None)
				{
					// The search widens in three steps: regions in the direction from the center,
					// then from the whole selection, both nearest center first; last, regions
					// overlapping the selection, farthest center first.
					var chosenRectangle =
						_regionService.Regions
							.InDirection(center, request.Direction)
							.OrderBy(r => r.GetCenter().Distance(center))
							.FirstOrDefault();

					if (chosenRectangle == Rectangle.Empty)
					{
						chosenRectangle =
							_regionService.Regions
								.InDirection(selectedRegion, request.Direction)
								.OrderBy(r => r.GetCenter().Distance(center))
								.FirstOrDefault();
					}

					if (chosenRectangle == Rectangle.Empty)
					{
						chosenRectangle =
							_regionService.Regions
								.Where(r => r.IntersectsWith(selectedRegion))
								.OrderByDescending(r => r.GetCenter().Distance(center))
								.FirstOrDefault();
					}

					if (chosenRectangle != Rectangle.Empty)
					{
						windowOperations.MaximizeToRegion(chosenRectangle);

						// Displaced windows go to the region the moved window started in; when its
						// center lay in no region, they stay where they are.
						if (request.Swap && rectForInitialSelection != Rectangle.Empty)
						{
							// ToList fixes the set of windows before any of them is moved.
							var windowsInRectangle = _windowManager
								.DesktopWindows
								.Where(w => w.IsInRegion(chosenRectangle))
								.Where(w => w.Handle != window.Handle);

							foreach (var windowInRectangle in windowsInRectangle.ToList())
							{
								_zenridexAccessor.For(windowInRectangle).MaximizeToRegion(rectForInitialSelection);
							}
						}
						
						return new MoveCommand.Result {Position = chosenRectangle, WindowHandle = window.Handle, WindowTitle = window.Title};
					}
				}
			}

			// Reached when no region is found or the window already fills its region; every field
			// keeps its default.
			return new MoveCommand.Result();
		}

		public class Request : CommandRequest
		{
			public override string CommandName { get; set; } = "window:move";

			[Parameter(DefinitionType = typeof(WindowArgumentDefinition))]
			public string Window { get; set; }
			[Parameter(DefinitionType = typeof(VirtualDesktopDefinition))]
			public string VirtualDesktop { get; set; }
			[Parameter]
			public string Region { get; set; }
			[Parameter(DefinitionType = typeof(MonitorArgumentDefinition))]
			public string Monitor { get; set; }
			[Parameter]
			public Direction Direction { get; set; }
			[Parameter]
			public bool Swap { get; set; }
		}

		public class Result : CommandResult
		{
			public nint WindowHandle { get; set; }
			public string WindowTitle { get; set; }
			public Rectangle Position { get; set; }

			public override string ToString()
			{
				return $"Moved '{WindowTitle}' (handle: 0x{WindowHandle.ToString("X")}) to ({Position.Left},{Position.Top},{Position.Right},{Position.Bottom}).";
			}
		}
	}
}
