/*
 * Offers the same suggestions as the single-monitor definition it extends, plus one extra entry
 * for all monitors at once, keyed by MonitorAll and labelled from the monitor strings resource.
 */
using System.Collections.Generic;
using System.Reflection;
using ZenriDex.Core.Native;
using ZenriDex.Core.Native.Windows;

namespace ZenriDex.Core.Commands
{
    public class MonitorsArgumentDefinition : MonitorArgumentDefinition
    {
        public MonitorsArgumentDefinition(
            PropertyInfo property, string title, string description, string defaultDescription)
            : base(property, title, description, defaultDescription)
        {
        }

        public override IDictionary<string, string> Suggestions
        {
            get {
                // The base dictionary is extended in place, and Add throws if it already holds a
                // MonitorAll key.
                var suggestions = base.Suggestions;
                suggestions.Add(
                    MonitorAll,
                    MonitorArgumentDefinitionStrings.MonitorAll
                    );
                return suggestions;
            }
        }
    }
}
