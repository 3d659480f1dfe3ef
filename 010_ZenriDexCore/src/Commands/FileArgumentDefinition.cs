namespace ZenriDex.Core.Commands
{
    using System.Reflection;

    /// <summary>
    /// An argument that takes the path of a file.
    /// </summary>
    public class FileArgumentDefinition : ArgumentDefinition
    {
        public FileArgumentDefinition(PropertyInfo property, string title, string description, string defaultDescription) : base(property, title, description, defaultDescription)
        {
        }
    }
}
