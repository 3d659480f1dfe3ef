using Caliburn.Micro;
using ZenriDex.Core.IoC;

namespace ZenriDex.Core.Commands.UI
{
	/// <summary>
	/// The UI process's commands, with the executor and listener that answer their requests on the
	/// bus; the process registers the IWindowController and INotifyUser they call.
	/// </summary>
	public class UICommandsImplementationModule : IModule
	{
		public void Register(SimpleContainer container)
		{
			container.Singleton<ICommand, OpenCommand>();
			container.Singleton<ICommand, CloseCommand>();
			container.Singleton<ICommand, NotifyCommand>();
			container.Singleton<ICommandExecutor, CommandExecutor>();
			container.Singleton<IEventDrivenService, CommandListener>();
		}
	}
}
