/*
 * Describes four region commands for the container. Each name is paired with its Request and
 * Result types, a symbol and an icon, and each name must match the command's CommandName.
 */
using Caliburn.Micro;
using MahApps.Metro.IconPacks;
using ZenriDex.Core.IoC;

namespace ZenriDex.Core.Commands.Regions
{
    internal class RegionsCommandsModule : IModule
    {
        public void Register(SimpleContainer container)
        {
            // Only apply gets a summarizer, so its display text can include the chosen preset
            // name; the summarizer type is followed by a positional true.
            container.Instance(
                new CommandDefinition(
                    "regions:apply",
                    typeof(ApplyCommand.Request),
                    typeof(ApplyCommand.Result),
                    Symbol.Tiles,
                    PackIconModernKind.Tiles,
                    typeof(ApplyCommandSummarizer),
                    true));

            // Cycle, highlight and select are each created with disabled set to true.
            container.Instance(
                new CommandDefinition(
                    "regions:cycle",
                    typeof(CycleCommand.Request),
                    typeof(CycleCommand.Result),
                    Symbol.Refresh,
                    PackIconModernKind.RefreshCycle,
                    disabled: true));

            container.Instance(
                new CommandDefinition(
                    "regions:highlight",
                    typeof(HighlightCommand.Request),
                    typeof(HighlightCommand.Result),
                    Symbol.Highlight,
                    PackIconModernKind.Highlight,
                    disabled: true));

            // Select reuses the Tiles icon but with the OpenFile symbol.
            container.Instance(
                new CommandDefinition(
                    "regions:select",
                    typeof(SelectCommand.Request),
                    typeof(SelectCommand.Result),
                    Symbol.OpenFile,
                    PackIconModernKind.Tiles,
                    disabled: true));
        }
    }
}
