/*
 * Registers SetCommand as a singleton ICommand in the container.
 */
using Caliburn.Micro;
using ZenriDex.Core.IoC;

namespace ZenriDex.Core.Commands.Settings
{
	class SettingsCommandsImplementationModule : IModule
	{
		public void Register(SimpleContainer container)
		{
			container.Singleton<ICommand, SetCommand>();
		}
	}
}
