namespace ZenriDex.Core.Commands
{
    using System.Collections.Generic;
    using System.Collections.ObjectModel;

    /// <summary>
    /// A registered CommandDefinition with its texts in the current language and the arguments its
    /// request takes. CommandRegistry builds one for each definition.
    /// </summary>
    public class LocalizedCommandDefinition
    {
        internal LocalizedCommandDefinition(CommandDefinition shared, string displayName, string description, IList<ArgumentDefinition> arguments)
        {
            Shared = shared;
            DisplayName = displayName;
            Description = description;
            Arguments = new ReadOnlyCollection<ArgumentDefinition>(arguments);
        }

        public CommandDefinition Shared { get; }

        public string Name => Shared.Name;

        public string DisplayName { get; }

        public string Description { get; }

        public IReadOnlyCollection<ArgumentDefinition> Arguments { get; }
    }
}
