/*
 * Gives the window triggers a Window parameter and a summarizer that appends the window to the
 * display name when one is set.
 */
using ZenriDex.Core.Commands;

namespace ZenriDex.Core.Settings.Triggers
{
    public abstract class WindowTriggerConfigurationBase : TriggerConfiguration
    {
        [Parameter(DefinitionType = typeof(WindowArgumentDefinition))]
        public string Window { get; set; }
    }

    public class WindowTriggerSummarizer : ITriggerSummarizer
    {
        public string Summarize(Recipes.Triggers.TriggerDefinition definition, TriggerConfiguration configuration)
        {
            // Expects a configuration derived from WindowTriggerConfigurationBase, as every class
            // naming this summarizer is.
            var trigger = configuration as WindowTriggerConfigurationBase;

            // A null or empty Window gives just the display name. "Window opened" with "Editor"
            // gives "Window opened (Editor)".
            if (!string.IsNullOrEmpty(trigger.Window))
            {
                return definition.DisplayName + " (" + trigger.Window + ")";
            }

            return definition.DisplayName;
        }
    }
}
