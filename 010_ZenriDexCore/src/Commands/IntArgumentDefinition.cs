namespace ZenriDex.Core.Commands
{
    using System.Reflection;

    /// <summary>
    /// An argument that takes a whole number.
    /// </summary>
    public class IntArgumentDefinition : ArgumentDefinition
    {
        public IntArgumentDefinition(PropertyInfo property, string title, string description, string defaultDescription) : base(property, title, description, defaultDescription)
        {
        }
    }
}
