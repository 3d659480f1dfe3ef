using System.Reflection;

namespace ZenriDex.Core.Commands
{
    /// <summary>
    /// A parameter holding a key combination such as "Windows+Alt+Left".
    /// </summary>
    public class HotkeyArgumentDefinition : ArgumentDefinition
    {
        public HotkeyArgumentDefinition(PropertyInfo property, string title, string description, string defaultDescription)
            : base(property, title, description, defaultDescription)
        {
        }
    }
}
