/*
 * Sets, clears or toggles a window's always-on-top state and reports whether it was made topmost.
 * The window comes from a query or the foreground window, and Mode must not be None. Both branches
 * call SetPosition with an empty rectangle, using the insert-after handle to pick the layer.
 */
using System;
using System.Drawing;
using System.Threading.Tasks;
using ZenriDex.Core.Native;
using ZenriDex.Core.Native.Windows;
using ZenriDex.Core.Native.Windows.Imports;

namespace ZenriDex.Core.Commands.Window
{
	[CommandImplementation("window:topmost")]
	public class TopmostCommand : CommandBase<TopmostCommand.Request, TopmostCommand.Result>
	{
		readonly ISystemWindowManager _windowManager;

		public TopmostCommand(ISystemWindowManager windowManager)
		{
			_windowManager = windowManager;
		}

		protected override Task<Result> Execute(Request request)
		{
			var window = string.IsNullOrWhiteSpace(request.Window)
				? _windowManager.ForegroundWindow
				: _windowManager.SearchWindow(request.Window);

			if (window == null)
			{
				throw new ArgumentException($"Could not find window matching query '{request.Window}'.", nameof(request.Window));
			}

			if (request.Mode == TopmostMode.None)
			{
				throw new ArgumentException($"Mode not set.", nameof(request.Mode));
			}

			// Regular always clears topmost; Toggle clears it only when the TopMost extended style
			// is already set. Every other case falls through to make the window topmost.
			if (request.Mode == TopmostMode.Regular || (request.Mode == TopmostMode.Toggle && window.ExtendedStyles.HasFlag(ExtendedWindowStyles.TopMost)))
			{
				// With the no-move and no-size flags, only the z-order changes.
				window.SetPosition(Rectangle.Empty, ShowWindowPosition.NoActivate | ShowWindowPosition.NoMove | ShowWindowPosition.NoSize, new IntPtr((int)WindowHandle.NotTopmost));
				return Task.FromResult(new Result
				{
					IsTopmost = false
				});
			}

			window.SetPosition(Rectangle.Empty, ShowWindowPosition.NoActivate | ShowWindowPosition.NoMove | ShowWindowPosition.NoSize, new IntPtr((int)WindowHandle.Topmost));
			return Task.FromResult(new Result
			{
				IsTopmost = true
			});
		}

		public class Request : CommandRequest
		{
			public override string CommandName { get; set; } = "window:topmost";

			[Parameter]
			public TopmostMode Mode { get; set; }
			[Parameter(DefinitionType = typeof(WindowArgumentDefinition))]
			public string Window { get; set; }
		}

		public class Result : CommandResult
		{
			/// <summary>
			/// Reflects the branch taken, not a state read back from the window afterwards.
			/// </summary>
			public bool IsTopmost { get; set; }
		}
	}
}
