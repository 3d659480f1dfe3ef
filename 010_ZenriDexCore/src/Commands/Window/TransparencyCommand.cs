/*
 * Sets the transparency of a window found by query, or of the foreground window, to an amount from
 * 0 to 255.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Threading.Tasks;
using ZenriDex.Core.Native;
using ZenriDex.Core.Native.Windows;

namespace ZenriDex.Core.Commands.Window
{
	[CommandImplementation("window:transparency")]
	public class TransparencyCommand : CommandBase<TransparencyCommand.Request, TransparencyCommand.Result>
	{
		readonly ISystemWindowManager _windowManager;

		public TransparencyCommand(ISystemWindowManager windowManager)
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
				throw new ArgumentException("Could not find window matching " + request.Window);
			}

			// The explicit check gives an ArgumentException naming Amount; Convert.ToByte would
			// otherwise throw OverflowException for values outside 0 to 255.
			if (request.Amount < 0 || request.Amount > 255)
			{
				throw new ArgumentException("Amount was out of range", nameof(request.Amount));
			}

			window.SetWindowTransparency(Convert.ToByte(request.Amount));

			return Task.FromResult(new Result());
		}

		public class Request : CommandRequest
		{
			public override string CommandName { get; set; } = "window:transparency";

			[Parameter(DefinitionType = typeof(IntArgumentDefinition))]
			[Range(0, 255)]
			public int Amount { get; set; }

			[Parameter(DefinitionType = typeof(WindowArgumentDefinition))]
			public string Window { get; set; }
		}

		public class Result : CommandResult
		{
		}
	}
}
