/*
 * Declares a contract that turns a trigger definition and its configuration into one summary
 * string.
 */
using ZenriDex.Core.Recipes.Triggers;
using ZenriDex.Core.Settings.Triggers;

namespace ZenriDex.Core.Settings
{
    internal interface ITriggerSummarizer
    {
        string Summarize(TriggerDefinition definition, TriggerConfiguration configuration);
    }
}
