/*
 * Registers command definitions for ui:open, ui:close and ui:notify as container instances, each
 * pairing the command name with its request and result types and two icons.
 */
using Caliburn.Micro;
using MahApps.Metro.IconPacks;
using ZenriDex.Core.IoC;

namespace ZenriDex.Core.Commands.UI
{
	class UICommandsModule : IModule
	{
		public void Register(SimpleContainer container)
		{
			container.Instance(new CommandDefinition("ui:open", typeof(OpenCommand.Request), typeof(OpenCommand.Result),
				Symbol.OpenInNewWindow, PackIconModernKind.ScreenCastOn));
			container.Instance(new CommandDefinition("ui:close", typeof(CloseCommand.Request), typeof(CloseCommand.Result),
				Symbol.ReturnToWindow, PackIconModernKind.Close));
			container.Instance(new CommandDefinition("ui:notify", typeof(NotifyCommand.Request), typeof(NotifyCommand.Result),
				Symbol.ActionCenterNotification, PackIconModernKind.RadioButtonOff));
		}
	}
}
