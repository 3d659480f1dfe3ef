/*
 * Defines an argument for choosing a virtual desktop, along with three reserved tokens it accepts
 * besides explicit values: current, next and previous desktop. Each token begins with "$".
 */
using System.Reflection;

namespace ZenriDex.Core.Commands
{
    public class VirtualDesktopDefinition : ArgumentDefinition
    {
        /// <summary>
        /// Current desktop.
        /// </summary>
        public const string Current = "$current";

        /// <summary>
        /// Next desktop.
        /// </summary>
        public const string Next = "$next";

        /// <summary>
        /// Previous desktop.
        /// </summary>
        public const string Previous = "$previous";

        public VirtualDesktopDefinition(
            PropertyInfo property, string title, string description, string defaultDescription
            )
            : base(property, title, description, defaultDescription)
        {
        }
    }
}
