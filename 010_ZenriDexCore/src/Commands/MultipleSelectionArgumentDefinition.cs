/*
 * Abstract argument definition that leaves Suggestions to its subclasses, each of which returns a
 * map from value to shown label.
 */
using System.Collections.Generic;
using System.Reflection;

namespace ZenriDex.Core.Commands
{
    public abstract class MultipleSelectionArgumentDefinition : ArgumentDefinition, ISuggestiveArgumentDefinition
    {
        public MultipleSelectionArgumentDefinition(
            PropertyInfo property, string title, string description, string defaultDescription
            )
            : base(property, title, description, defaultDescription)
        {
        }

        public abstract IDictionary<string, string> Suggestions { get; }
    }
}
