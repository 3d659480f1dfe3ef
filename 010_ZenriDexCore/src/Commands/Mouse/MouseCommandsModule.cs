/*
 * Describes mouse:position with its Request and Result types and the Tiles symbol and icon. The
 * definition is created with disabled set to true.
 */
using Caliburn.Micro;
using MahApps.Metro.IconPacks;
using ZenriDex.Core.IoC;

namespace ZenriDex.Core.Commands.Mouse
{
    internal class MouseCommandsModule : IModule
    {
        public void Register(SimpleContainer container)
        {
            container.Instance(
                new CommandDefinition(
                    "mouse:position",
                    typeof(PositionCommand.Request),
                    typeof(PositionCommand.Result),
                    Symbol.Tiles,
                    PackIconModernKind.Tiles,
                    disabled: true));
        }
    }
}
