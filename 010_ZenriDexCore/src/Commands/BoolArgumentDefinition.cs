/*
 * Declares an argument definition that passes property, title, description and default description
 * straight to its base constructor and adds nothing.
 */
namespace ZenriDex.Core.Commands
{
    using System.Reflection;

    public class BoolArgumentDefinition : ArgumentDefinition
    {
        public BoolArgumentDefinition(PropertyInfo property, string title, string description, string defaultDescription) : base(property, title, description, defaultDescription)
        {
        }
    }
}
