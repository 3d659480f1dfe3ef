using System.Collections.Generic;
using System.Reflection;
using ZenriDex.Core.Native;

namespace ZenriDex.Core.Commands
{
    /// <summary>
    /// A monitor parameter is the current-monitor token or a monitor, by number or name, as
    /// Monitor.AttachedMonitors.Find reads it.
    /// </summary>
    public class MonitorArgumentDefinition : ArgumentDefinition, ISuggestiveArgumentDefinition
    {
        /// <summary>
        /// Current monitor.
        /// </summary>
        public const string Current = "$current";

        /// <summary>
        /// All monitors.
        /// </summary>
        public const string MonitorAll = "$all";

        public MonitorArgumentDefinition(
            PropertyInfo property, string title, string description, string defaultDescription)
            : base(property, title, description, defaultDescription)
        {
        }

        public virtual IDictionary<string, string> Suggestions
        {
            get
            {
                var suggestions = new Dictionary<string, string>
                {
                    { Current, MonitorArgumentDefinitionStrings.Current },
                };

                foreach (var monitor in Monitor.AttachedMonitors)
                {
                    suggestions[monitor.Number.ToString()] = $"{monitor.Number}: {monitor.FriendlyName}";
                }

                return suggestions;
            }
        }
    }
}
