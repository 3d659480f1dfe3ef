namespace ZenriDex.Core.Commands.UI
{
	/// <summary>
	/// Describes only the request and result for opening an interface window.
	/// </summary>
	public class OpenCommand
	{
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
