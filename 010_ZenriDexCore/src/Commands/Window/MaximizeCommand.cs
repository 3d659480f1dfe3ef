/*
 * Toggles a window between maximized and its normal state, optionally on another monitor. The
 * target is the named window or, if none is named, the foreground window, and windows ignored by a
 * compatibility shim are refused. If a named monitor differs from the window's current one, the
 * window is first centered in it. The show call then runs while the temporary compatibility flag
 * is held.
 */
using System;
using System.Threading.Tasks;
using ZenriDex.Core.Keyboard;
using ZenriDex.Core.Native;
using ZenriDex.Core.Native.Windows;
using ZenriDex.Core.Native.Windows.Imports;
using ZenriDex.Core.Regions;
using ZenriDex.Core.Shims;

namespace ZenriDex.Core.Commands.Window
{
	[CommandImplementation("window:maximize")]
	class MaximizeCommand : CommandBase<MaximizeCommand.Request, MaximizeCommand.Result>
	{
		private readonly ICompatibilityShimsManager _compatibilityShimsManager;
		private readonly ISystemWindowManager _windowManager;
		private readonly IZenriDexWindowOperationsAccessor _zenridexAccessor;

		public MaximizeCommand(ICompatibilityShimsManager compatibilityShimsManager, ISystemWindowManager windowManager, IZenriDexWindowOperationsAccessor zenridexAccessor)
		{
			_compatibilityShimsManager = compatibilityShimsManager;
			_windowManager = windowManager;
			_zenridexAccessor = zenridexAccessor;
		}

		protected override Task<Result> Execute(Request request)
		{
			ISystemWindow window = string.IsNullOrWhiteSpace(request.Window) 
				? _windowManager.ForegroundWindow 
				: _windowManager.SearchWindow(request.Window);

			if(window == null)
				throw new ArgumentException("Could not find window matching " + request.Window);

			if(_compatibilityShimsManager.IsIgnoredWindow(window))
				throw new ArgumentException("The chosen window is ignored by a compatibility shim, and cannot be moved.");

			var windowMonitor = Monitor.FromWindow(window);
			// With no monitor given, both lookups resolve to the window's own monitor, so the
			// Equals check below skips the centering step.
			var targetMonitor = string.IsNullOrWhiteSpace(request.Monitor) 
				? Monitor.FromWindow(window) 
				: Monitor.AttachedMonitors.Find(request.Monitor);

			if (targetMonitor == null)
				throw new ArgumentException("Could not find monitor matching " + request.Monitor);

			if(!targetMonitor.Equals(windowMonitor))
			{
				window.CenterIn(targetMonitor);
			}

			// The temporary ZENRIDEX_IGNORE flag is set for the duration of the show calls and
			// released when the guard is disposed.
			using (var shimGuard = _compatibilityShimsManager.SetTemporaryFlag(window, WindowProperties.CompatibilityIgnore))
			{
				// A window that is already maximized is restored instead, so repeating the command
				// flips the state back.
				if (window.IsMaximized())
				{
					window.Show(WindowShowStyle.Restore);
				}
				else
				{
					// The current bounds are recorded through the accessor before maximizing,
					// while they are still the unmaximized ones.
					_zenridexAccessor.For(window).StorePosition(window.Position);
					window.Show(WindowShowStyle.ShowMaximized);
				}
			}
			return Task.FromResult(new Result());
		}


		public class Request : CommandRequest
		{
			public override string CommandName { get; set; } = "window:maximize";
			[Parameter(DefinitionType = typeof(WindowArgumentDefinition))]
			public string Window { get; set; }
			[Parameter(DefinitionType = typeof(MonitorArgumentDefinition))]
			public string Monitor { get; set; }
		}

		public class Result : CommandResult
		{

		}
	}
}
