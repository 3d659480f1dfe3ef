using System;

namespace ZenriDex.Core.Commands
{
    /// <summary>
    /// Identifies a property as a command parameter.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class ParameterAttribute : Attribute
    {
        /// <summary>
        /// The type of the <see cref="ArgumentDefinition"/> to use when prompting for/selecting this parameter.
        /// </summary>
        public Type DefinitionType { get; set; }
    }
}
