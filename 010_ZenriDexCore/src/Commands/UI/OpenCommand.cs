using System.Threading.Tasks;

namespace ZenriDex.Core.Commands.UI
{
	/// <summary>
	/// Opens a window of the user interface; it runs in the UI process.
	/// </summary>
	[CommandImplementation("ui:open")]
	public class OpenCommand : CommandBase<OpenCommand.Request, OpenCommand.Result>
	{
		private readonly IWindowController _windowController;

		public OpenCommand(IWindowController windowController)
		{
			_windowController = windowController;
		}

		protected override Task<Result> Execute(Request request)
		{
			_windowController.Open(request.Window);
			return Task.FromResult(new Result());
		}

		public class Request : CommandRequest
		{
			public override string CommandName { get; set; } = "ui:open";

			[Parameter]
			public UIWindow Window { get; set; }
		}

		public class Result : CommandResult
		{
		}
	}
}
