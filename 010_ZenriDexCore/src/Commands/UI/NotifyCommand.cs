namespace ZenriDex.Core.Commands.UI
{
	/// <summary>
	/// Describes only the request and result for showing a notification with a title, text and
	/// severity.
	/// </summary>
	public class NotifyCommand
	{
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
