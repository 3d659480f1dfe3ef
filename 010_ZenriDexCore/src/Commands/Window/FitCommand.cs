/*
 * Stretches each qualifying desktop window to fill the region it overlaps, and returns how many
 * were resized. Candidates are windows with a caption and tab-stop style that are neither
 * minimized nor maximized and not ignored by a compatibility shim. The request can narrow them
 * further to windows touching a named monitor and to windows matching a window query. For each
 * remaining window, the region service supplies the first region found at the window's bounds, and
 * the window operations accessor resizes the window into it.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using ZenriDex.Core.Keyboard;
using ZenriDex.Core.Native;
using ZenriDex.Core.Native.Windows;
using ZenriDex.Core.Native.Windows.Imports;
using ZenriDex.Core.Regions;
using ZenriDex.Core.Shims;
using Serilog;

namespace ZenriDex.Core.Commands.Window
{
	[CommandImplementation("window:fit")]
	internal class FitCommand : CommandBase<FitCommand.Request, FitCommand.Result>
	{
		private readonly ISystemWindowManager _windowManager;
		private readonly ILogger _logger;
		private readonly ICompatibilityShimsManager _compatibilityShims;
		private readonly IRegionService _regionService;
		private readonly IZenriDexWindowOperationsAccessor _zenridexAccessor;

		public FitCommand(ISystemWindowManager windowManager, ILogger logger, ICompatibilityShimsManager compatibilityShims, IRegionService regionService, IZenriDexWindowOperationsAccessor zenridexAccessor)
		{
			_windowManager = windowManager;
			_logger = logger;
			_compatibilityShims = compatibilityShims;
			_regionService = regionService;
			_zenridexAccessor = zenridexAccessor;
		}

		protected override Task<Result> Execute(Request request)
		{
			// The query is deferred, so the filters added below compose onto it, and
			// DesktopWindows is read again each time the query is enumerated.
			var windows =
				_windowManager.DesktopWindows
					.Where(w => w.Styles.HasFlag(WindowStyles.Caption))
					.Where(w => w.Styles.HasFlag(WindowStyles.TabStop))
					.Where(w => !w.Styles.HasFlag(WindowStyles.Minimize))
					.Where(w => !w.IsMaximized())
					.Where(w => !_compatibilityShims.IsIgnoredWindow(w));

			if (!string.IsNullOrWhiteSpace(request.Monitor))
			{
				var targetMonitor = Monitor.AttachedMonitors.Find(request.Monitor);

				if (targetMonitor == null)
				{
					throw new ArgumentException("Could not find monitor matching " + request.Monitor);
				}

				// IntersectsWith keeps windows that only partly overlap the monitor, so a window
				// straddling two monitors is included when either monitor is named.
				windows = windows.Where(w => w.Position.IntersectsWith(targetMonitor.Bounds));
			}

			if (!string.IsNullOrWhiteSpace(request.Windows))
			{
				windows = windows.Where(w => w.Matches(request.Windows));
			}

			// Count enumerates the query separately from the loop below, so the logged figure is a
			// snapshot rather than the loop's own tally.
			_logger.Debug("{Count} windows left to move before starting.", windows.Count());

			int moved = 0;
			foreach (var window in windows)
			{
				var containingArea = _regionService.Regions
					.InDirection(window.Position, Direction.None)
					.FirstOrDefault();				

				// When no region comes back, FirstOrDefault yields the default Rectangle, which
				// equals Rectangle.Empty, so that window is logged and left out of the moved
				// count.
				if (containingArea != System.Drawing.Rectangle.Empty)
				{
					_zenridexAccessor.For(window).MaximizeToRegion(containingArea);
					moved++;
				}
				else
				{
					_logger.Warning("While trying to fit '{Window}' to a region, we couldn't find an overlapping region.", window.Title);
				}
			}

			return Task.FromResult(new Result
			{
				MovedWindows = moved
			});
		}

		public class Request : CommandRequest
		{
			public override string CommandName { get; set; } = "window:fit";
			[Parameter(DefinitionType = typeof(WindowArgumentDefinition))]
			public string Windows { get; set; }
			[Parameter(DefinitionType = typeof(MonitorArgumentDefinition))]
			public string Monitor { get; set; }
		}

		public class Result : CommandResult
		{
			public int MovedWindows { get; set; }
		}
	}
}
