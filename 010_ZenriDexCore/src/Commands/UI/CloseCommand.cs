namespace ZenriDex.Core.Commands.UI
{
	/// <summary>
	/// Describes only the request and result; no implementation is registered with it.
	/// </summary>
	public class CloseCommand
	{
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
