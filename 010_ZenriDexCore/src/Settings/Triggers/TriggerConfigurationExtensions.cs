/*
 * Returns the TriggerAttribute declared directly on the configuration's runtime class, ignoring
 * inherited ones, or null when that class has none.
 */
using System.Linq;

namespace ZenriDex.Core.Settings.Triggers
{
    public static class TriggerConfigurationExtensions
    {
        public static TriggerAttribute GetTriggerAttribute(this TriggerConfiguration configuration)
        {
            return configuration.GetType().GetCustomAttributes(typeof(TriggerAttribute), false).FirstOrDefault() as TriggerAttribute;
        }
    }
}
