/*
 * Suggests each preset from the assigned preset manager by name for a single-preset parameter;
 * names are projected first and then used as both dictionary key and label.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using ZenriDex.Core.Regions;

namespace ZenriDex.Core.Commands
{
    public class PresetArgumentDefinition : ArgumentDefinition, ISuggestiveArgumentDefinition
    {
        public PresetArgumentDefinition(
            PropertyInfo property, string title, string description, string defaultDescription)
            : base(property, title, description, defaultDescription)
        {
        }

        /// <summary>
        /// Reading Suggestions while this is null throws, so it has to be assigned first.
        /// </summary>
        public IPresetManager PresetManager { get; set; }

        /// <summary>
        /// Duplicate preset names make ToDictionary throw.
        /// </summary>
        public IDictionary<string, string> Suggestions
            => PresetManager.All
                .Select(p => p.Name)
                .ToDictionary(p => p, p => p);
    }
}
