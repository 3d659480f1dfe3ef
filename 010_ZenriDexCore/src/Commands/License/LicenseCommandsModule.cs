/*
 * Registers the display definitions for the three license commands. Each name string has to match
 * the command's CommandImplementation attribute and its Request.CommandName. The Request and
 * Result types tell the definition which classes carry the parameters and the output.
 */
using Caliburn.Micro;
using MahApps.Metro.IconPacks;
using ZenriDex.Core.IoC;

namespace ZenriDex.Core.Commands.License
{
    internal class LicenseCommandsModule : IModule
    {
        public void Register(SimpleContainer container)
        {
            // All three share the Lock symbol and the Key icon, and none passes a disabled flag.
            container.Instance(
                new CommandDefinition(
                    "license:apply",
                    typeof(ApplyCommand.Request),
                    typeof(ApplyCommand.Result),
                    Symbol.Lock,
                    PackIconModernKind.Key));
            container.Instance(
                new CommandDefinition(
                    "license:remove",
                    typeof(RemoveCommand.Request),
                    typeof(RemoveCommand.Result),
                    Symbol.Lock,
                    PackIconModernKind.Key));
            container.Instance(
                new CommandDefinition(
                    "license:status",
                    typeof(StatusCommand.Request),
                    typeof(StatusCommand.Result),
                    Symbol.Lock,
                    PackIconModernKind.Key));
        }
    }
}
