/*
 * Registers one CommandDefinition instance per window command, twelve in all, each tying a command
 * name to its request and result types, a Symbol icon and a Modern pack icon.
 */
using Caliburn.Micro;
using MahApps.Metro.IconPacks;
using ZenriDex.Core.IoC;

namespace ZenriDex.Core.Commands.Window
{
	public class WindowCommandsModule : IModule
	{
		public void Register(SimpleContainer container)
		{
			container.Instance(new CommandDefinition("window:move", typeof(MoveCommand.Request), typeof(MoveCommand.Result), Symbol.ClosePane, PackIconModernKind.PageCornerFolded));
			container.Instance(new CommandDefinition("window:minimize", typeof(MinimizeCommand.Request), typeof(MinimizeCommand.Result), Symbol.ChromeMinimize, PackIconModernKind.ArrowDown));
			// Only window:size is given a summarizer type, so its configured label also shows the
			// size parameter; the other definitions are built without one.
			container.Instance(new CommandDefinition("window:size", typeof(SizeCommand.Request), typeof(SizeCommand.Result), Symbol.Download, PackIconModernKind.ShapeMeasure, typeof(SizeCommandSummarizer)));
			container.Instance(new CommandDefinition("window:maximize", typeof(MaximizeCommand.Request), typeof(MaximizeCommand.Result), Symbol.ChromeMaximize, PackIconModernKind.ArrowUp));
			container.Instance(new CommandDefinition("window:focus", typeof(FocusCommand.Request), typeof(FocusCommand.Result), Symbol.OpenPane, PackIconModernKind.FocusTargetMove));
			container.Instance(new CommandDefinition("window:fit", typeof(FitCommand.Request), typeof(FitCommand.Result), Symbol.TiltDown, PackIconModernKind.ArrowExpandIn));
			// window:expand reuses the ClosePane symbol of window:move, and window:contract reuses
			// this ArrowExpand icon with the OpenPane symbol of window:focus.
			container.Instance(new CommandDefinition("window:expand", typeof(ExpandCommand.Request), typeof(ExpandCommand.Result), Symbol.ClosePane, PackIconModernKind.ArrowExpand));
			container.Instance(new CommandDefinition("window:cycle-position", typeof(CyclePositionCommand.Request), typeof(CyclePositionCommand.Result), Symbol.ResizeMouseSmall, PackIconModernKind.FormatPilcrow));
			container.Instance(new CommandDefinition("window:contract", typeof(ContractCommand.Request), typeof(ContractCommand.Result), Symbol.OpenPane, PackIconModernKind.ArrowExpand));
			container.Instance(new CommandDefinition("window:center", typeof(CenterCommand.Request), typeof(CenterCommand.Result), Symbol.PanMode, PackIconModernKind.Target));
			container.Instance(new CommandDefinition("window:transparency", typeof(TransparencyCommand.Request), typeof(TransparencyCommand.Result), Symbol.Preview, PackIconModernKind.ViewGlasses));
			container.Instance(new CommandDefinition("window:topmost", typeof(TopmostCommand.Request), typeof(TopmostCommand.Result), Symbol.Pinned, PackIconModernKind.Pin));
		}
	}
}
