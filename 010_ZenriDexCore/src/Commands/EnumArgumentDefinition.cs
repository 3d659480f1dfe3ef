namespace ZenriDex.Core.Commands
{
    using System;
    using System.Linq;
    using System.Reflection;

    /// <summary>
    /// An argument that takes one member of the enum T (or, for a [Flags] enum, several).
    /// </summary>
    public class EnumArgumentDefinition<T> : ArgumentDefinition where T : struct, Enum
    {
        public EnumArgumentDefinition(PropertyInfo property, string title, string description, string defaultDescription) : base(property, title, description, defaultDescription)
        {
        }

        [Newtonsoft.Json.JsonProperty]
        public string[] Values => Enum.GetNames(typeof(T)).ToArray();
    }
}
