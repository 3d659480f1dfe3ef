/*
 * Produces a one-line summary for a trigger configuration by creating a new summarizer of the
 * definition's SummarizerType on each call, or returns DisplayName when none is set.
 */
using ZenriDex.Core.Settings;
using ZenriDex.Core.Settings.Triggers;

namespace ZenriDex.Core.Recipes.Triggers
{
    public static class TriggerDefinitionExtensions
    {
        public static string Summarize<T>(this T definition, TriggerConfiguration configuration) where T : TriggerDefinition
        {
            if (definition.SummarizerType != null)
            {
                var instance = System.Activator.CreateInstance(definition.SummarizerType) as ITriggerSummarizer;

                return instance.Summarize(definition, configuration);
            }

            return definition.DisplayName;
        }
    }
}
