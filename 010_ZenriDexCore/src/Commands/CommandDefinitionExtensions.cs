/*
 * Produces a summary text for a localized command. When the shared definition names a summarizer
 * type, a new instance of it is created on each call and asked for the text; otherwise the display
 * name is returned.
 */
namespace ZenriDex.Core.Commands
{
    using System;

    using ZenriDex.Core.Settings;

    public static class CommandDefinitionExtensions
    {
        public static string Summarize<T>(this T definition, IngredientConfiguration configuration)
            where T : LocalizedCommandDefinition
        {
            if (definition.Shared.SummarizerType != default)
            {
                return (Activator.CreateInstance(definition.Shared.SummarizerType) as ICommandSummarizer)
                    .Summarize(definition, configuration);
            }

            return definition.DisplayName;
        }
    }
}
