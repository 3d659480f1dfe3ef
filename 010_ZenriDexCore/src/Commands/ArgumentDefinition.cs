using System.Reflection;

namespace ZenriDex.Core.Commands
{
    /// <summary>
    /// Describes one parameter of a command or trigger, for prompting for it or editing it.
    /// </summary>
    public class ArgumentDefinition
    {
        public ArgumentDefinition(PropertyInfo property, string title, string description, string defaultDescription)
        {
            Property = property;
            Title = title;
            Description = description;
            DefaultDescription = defaultDescription;
        }

        public PropertyInfo Property { get; }

        public string Title { get; }

        public string Description { get; }

        public string DefaultDescription { get; }
    }
}
