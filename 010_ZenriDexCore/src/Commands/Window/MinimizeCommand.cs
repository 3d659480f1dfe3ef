/*
 * Minimizes a chosen set of windows: every minimizable desktop window, those on one monitor, or
 * one searched window. The first of All (when true), Monitor and Window that is supplied decides
 * the set, and a request with none of them throws.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using ZenriDex.Core.Keyboard;
using ZenriDex.Core.Native;
using ZenriDex.Core.Native.Windows;
using ZenriDex.Core.Native.Windows.Imports;

namespace ZenriDex.Core.Commands.Window
{
	[CommandImplementation("window:minimize")]
	internal class MinimizeCommand : CommandBase<MinimizeCommand.Request, MinimizeCommand.Result>
	{
		private readonly ISystemWindowManager _windowManager;

		public MinimizeCommand(ISystemWindowManager windowManager)
		{
			_windowManager = windowManager;
		}

		/// <summary>
		/// Re-queries the desktop on each read, keeping visible windows that are not already
		/// minimized and that carry the Group style.
		/// </summary>
		private IEnumerable<ISystemWindow> MinimizableWindows => _windowManager
				.DesktopWindows
				.Where(w => w.Visible)
				.Where(w => !w.Styles.HasFlag(WindowStyles.Minimize))
				.Where(w => w.Styles.HasFlag(WindowStyles.Group));

		protected override Task<Result> Execute(Request request)
		{
			ICollection<ISystemWindow> windowsToMinimize = null;
			if (request.All)
			{
				// ToList fixes the set before any window is minimized, so the loop does not re-run
				// the filter as window states change.
				windowsToMinimize = MinimizableWindows.ToList();
			}
			else if (!string.IsNullOrEmpty(request.Monitor))
			{
				// The branch test above uses IsNullOrEmpty, so a whitespace-only Monitor still
				// selects this branch and reaches the lookup.
				Monitor monitor = Monitor.AttachedMonitors.Find(request.Monitor);
				if (monitor == null)
				{
					throw new System.ArgumentException("No such monitor '" + request.Monitor + "'");
				}

				windowsToMinimize = MinimizableWindows.Where(w => Monitor.FromWindow(w) == monitor).ToList();
			}
			else if (!string.IsNullOrEmpty(request.Window))
			{
				var window = _windowManager.SearchWindow(request.Window);

				if (window == null)
				{
					throw new System.ArgumentException($"Could not find window matching '{request.Window}'.");
				}

				windowsToMinimize = new[] {window};
			}

			// Example: All false with Monitor and Window both empty leaves windowsToMinimize null
			// and ends here.
			if (windowsToMinimize == null)
			{
				throw new System.ArgumentException("No arguments specified. Please specify at least one argument (Window, Monitor or All).");
			}

			foreach (var window in windowsToMinimize)
				window.Show(WindowShowStyle.Minimize);

			return Task.FromResult(new Result());
		}

		public class Request : CommandRequest
		{
			public override string CommandName { get; set; } = "window:minimize";
			[Parameter(DefinitionType = typeof(WindowArgumentDefinition))]
			public string Window { get; set; }
			[Parameter(DefinitionType = typeof(MonitorArgumentDefinition))]
			public string Monitor { get; set; }
			[Parameter]
			public bool All { get; set; }
		}

		public class Result : CommandResult
		{
			
		}
	}
}
