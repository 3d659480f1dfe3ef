using System.Threading.Tasks;

namespace ZenriDex.Core.Commands.UI
{
	/// <summary>
	/// Shows the user a notification with a title, text and severity; it runs in the UI process.
	/// </summary>
	[CommandImplementation("ui:notify")]
	public class NotifyCommand : CommandBase<NotifyCommand.Request, NotifyCommand.Result>
	{
		private readonly INotifyUser _notifyUser;

		public NotifyCommand(INotifyUser notifyUser)
		{
			_notifyUser = notifyUser;
		}

		protected override Task<Result> Execute(Request request)
		{
			_notifyUser.ShowMessage(request.Title, request.Text, request.Severity);
			return Task.FromResult(new Result());
		}

		public class Request : CommandRequest
		{
			public override string CommandName { get; set; } = "ui:notify";

			[Parameter]
			public string Title { get; set; }
			[Parameter]
			public string Text { get; set; }
			[Parameter]
			public Severity Severity { get; set; }
		}

		public class Result : CommandResult
		{
		}
	}
}
