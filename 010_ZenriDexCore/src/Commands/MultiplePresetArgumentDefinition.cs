/*
 * Suggests every preset from the assigned preset manager by name, for parameters that take several
 * presets, with each name used as both key and shown label.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using ZenriDex.Core.Regions;

namespace ZenriDex.Core.Commands
{
    internal sealed class MultiplePresetArgumentDefinition : MultipleSelectionArgumentDefinition
    {
        public MultiplePresetArgumentDefinition(
            PropertyInfo property, string title, string description, string defaultDescription)
            : base(property, title, description, defaultDescription)
        {
        }

        /// <summary>
        /// Must be assigned before Suggestions is read, because the getter dereferences it
        /// directly.
        /// </summary>
        public IPresetManager PresetManager { get; set; }

        /// <summary>
        /// ToDictionary throws if two presets share a name.
        /// </summary>
        public override IDictionary<string, string> Suggestions
            => PresetManager.All.ToDictionary(
                p => p.Name,
                p => p.Name
            );
    }
}
