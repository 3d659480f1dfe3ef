/*
 * Resizes a window to a size relative to its monitor's working area, shifting it so a relative
 * origin point stays anchored. The window comes from a query or the foreground, Size must parse,
 * and a missing or unparsable Origin falls back to (0,0), which keeps the top-left corner fixed.
 */
using System;
using System.Drawing;
using System.Threading.Tasks;
using ZenriDex.Core.Native.Windows.Imports;
using ZenriDex.Core.Native.Windows;
using ZenriDex.Core.Regions;
using ZenriDex.Core.Settings;
using Serilog;

namespace ZenriDex.Core.Commands.Window
{
	[CommandImplementation("window:size")]
	class SizeCommand : CommandBase<SizeCommand.Request, SizeCommand.Result>
	{
		readonly ISystemWindowManager _windowManager;
		private readonly ILogger _logger;

		public SizeCommand(ISystemWindowManager windowManager, ILogger logger)
		{
			_windowManager = windowManager;
			_logger = logger;
		}

		protected override Task<Result> Execute(Request request)
		{
			var window = FindWindow(request.Window);

			if (string.IsNullOrWhiteSpace(request.Size))
			{
				throw new ArgumentNullException(nameof(request.Size), "No size set for resizing.");
			}

			if (!RelativePoint.TryParse(request.Size, out var relativeSize))
			{
				throw new ArgumentException("Invalid size", nameof(request.Size));
			}

			if (!RelativePoint.TryParse(request.Origin, out var origin))
			{
				origin = new RelativePoint(0, 0);
			}

			var windowMonitor = Native.Monitor.FromWindow(window);

			var size = relativeSize.ToSize(windowMonitor.WorkingArea);
			// The origin is mapped over the change in width and height: if it maps to 100 of a
			// 200-pixel width increase, the window moves 100 left and its horizontal center stays
			// put; shrinking gives negative deltas, moving it the other way.
			var windowOrigin = origin.ToSize(new Rectangle(0, 0, size.Width - window.Position.Width, size.Height - window.Position.Height));

			var destination = new Rectangle(
				window.Position.X - windowOrigin.Width,
				window.Position.Y - windowOrigin.Height,
				size.Width,
				size.Height);

			window.Position = destination;

			return Task.FromResult(new Result());
		}

		/// <summary>
		/// A blank query means the foreground window; a failed lookup throws, so this method never
		/// returns null.
		/// </summary>
		ISystemWindow FindWindow(string query)
		{
			var window = string.IsNullOrWhiteSpace(query)
				? _windowManager.ForegroundWindow
				: _windowManager.SearchWindow(query);

			if (window == null)
				throw new ArgumentException($"Could not find window matching '{query}'");

			return window;
		}

		public class Request : CommandRequest
		{
			public override string CommandName { get; set; } = "window:size";

			[Parameter(DefinitionType = typeof(WindowArgumentDefinition))]
			public string Window { get; set; }
			[Parameter]
			public string Size { get; set; }
			[Parameter]
			public string Origin { get; set; }
		}

		public class Result : CommandResult
		{
		}
	}
}
