namespace ZenriDex.Core.Commands
{
    using System.Reflection;

    /// <summary>
    /// An argument that takes a key combination, written as KeyboardCombination reads it.
    /// </summary>
    public class HotkeyArgumentDefinition : ArgumentDefinition
    {
        public HotkeyArgumentDefinition(PropertyInfo property, string title, string description, string defaultDescription) : base(property, title, description, defaultDescription)
        {
        }
    }
}
