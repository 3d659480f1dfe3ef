/*
 * Registers the twelve window command implementations as singleton ICommand services;
 * WindowCommandsModule registers a definition for each of these same twelve commands.
 */
using MahApps.Metro.IconPacks;
using ZenriDex.Core.IoC;
using Caliburn.Micro;

namespace ZenriDex.Core.Commands.Window
{
	public class WindowCommandsImplementationModule : IModule
	{
		public void Register(SimpleContainer container)
		{
			container.Singleton<ICommand, MoveCommand>();
			container.Singleton<ICommand, MinimizeCommand>();
			container.Singleton<ICommand, SizeCommand>();
			container.Singleton<ICommand, MaximizeCommand>();
			container.Singleton<ICommand, FocusCommand>();
			container.Singleton<ICommand, FitCommand>();
			container.Singleton<ICommand, ExpandCommand>();
			container.Singleton<ICommand, CyclePositionCommand>();
			container.Singleton<ICommand, ContractCommand>();
			container.Singleton<ICommand, CenterCommand>();
			container.Singleton<ICommand, TransparencyCommand>();
			container.Singleton<ICommand, TopmostCommand>();
		}
	}
}
