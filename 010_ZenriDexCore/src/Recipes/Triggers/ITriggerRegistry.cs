/*
 * Lists the available trigger definitions and creates a new trigger configuration from one of
 * them.
 */
using System.Collections.Generic;
using ZenriDex.Core.Settings.Triggers;

namespace ZenriDex.Core.Recipes.Triggers
{
    public interface ITriggerRegistry
    {
        IReadOnlyCollection<TriggerDefinition> Definitions { get; }

        TriggerConfiguration CreateConfiguration(TriggerDefinition definition);
    }
}
