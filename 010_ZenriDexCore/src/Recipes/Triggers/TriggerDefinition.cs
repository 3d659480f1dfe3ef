/*
 * Describes one kind of recipe trigger for display and editing: its names, category, icons,
 * editable arguments, and the internal types used to create its configuration and to summarize it.
 */
namespace ZenriDex.Core.Recipes.Triggers
{
    using ZenriDex.Core.Commands;
    using MahApps.Metro.IconPacks;
    using ZenriDex.Core.Settings.Triggers;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;

    public class TriggerDefinition
    {
        /// <summary>
        /// Only this assembly can construct definitions; TriggerRegistry builds one per trigger
        /// configuration class.
        /// </summary>
        internal TriggerDefinition(
            string normalizedName,
            TriggerCategory category,
            string displayName,
            string description,
            string detailedDescription,
            PackIconModernKind modernIcon,
            Symbol symbolIcon,
            IList<ArgumentDefinition> arguments,
            System.Type configurationType,
            System.Type summarizerType)
        {
            NormalizedName = normalizedName;
            Category = category;
            DisplayName = displayName;
            Description = description;
            DetailedDescription = detailedDescription;
            ModernIcon = modernIcon;
            SymbolIcon = symbolIcon;
            ConfigurationType = configurationType;
            SummarizerType = summarizerType;
            // ReadOnlyCollection wraps the given list without copying it, so callers cannot add or
            // remove arguments through Arguments.
            Arguments = new ReadOnlyCollection<ArgumentDefinition>(arguments);
        }

        public string NormalizedName { get; }

        public TriggerCategory Category { get; }

        public string DisplayName { get; }

        public string Description { get; }
        public string DetailedDescription { get; }

        public Symbol SymbolIcon { get; }
        public PackIconModernKind ModernIcon { get; }

        public IReadOnlyCollection<ArgumentDefinition> Arguments { get; }

        /// <summary>
        /// Used by TriggerRegistry.CreateConfiguration to instantiate a new configuration.
        /// </summary>
        internal System.Type ConfigurationType { get; }
        /// <summary>
        /// May be null, in which case Summarize falls back to DisplayName.
        /// </summary>
        internal System.Type SummarizerType { get; }
    }
}
