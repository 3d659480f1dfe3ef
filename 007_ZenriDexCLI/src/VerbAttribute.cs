/*
 * Marks a class as a verb; Program compares Name with the first argument.
 */
using System;

namespace ZenriDex.CLI
{
    [AttributeUsage(AttributeTargets.Class)]
    public class VerbAttribute : Attribute
    {
        public VerbAttribute(string name)
        {
            Name = name;
        }

        public string Name { get; set; }
        public string Description { get; set; }
    }
}
