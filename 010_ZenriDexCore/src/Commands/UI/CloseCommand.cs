/*
 * Handles ui:close by passing the requested window to the window controller, then returning an
 * empty result.
 */
using System.Threading.Tasks;

namespace ZenriDex.Core.Commands.UI
{
	/// <summary>
	/// Closes a window of the user interface; it runs in the UI process.
	/// </summary>
	[CommandImplementation("ui:close")]
	public class CloseCommand : CommandBase<CloseCommand.Request, CloseCommand.Result>
	{
		private readonly IWindowController _windowController;

		public CloseCommand(IWindowController windowController)
		{
			_windowController = windowController;
		}

		protected override Task<Result> Execute(Request request)
		{
			_windowController.Close(request.Window);
			// The close call is made synchronously; the completed task only satisfies the async
			// Execute signature.
			return Task.FromResult(new Result());
		}

		public class Request : CommandRequest
		{
			public override string CommandName { get; set; } = "ui:close";

			[Parameter]
			public UIWindow Window { get; set; }
		}

		public class Result : CommandResult
		{
		}
	}
}
