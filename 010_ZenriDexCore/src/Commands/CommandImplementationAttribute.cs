/*
 * Marks a command class with the name that CommandExecutor uses as its routing key.
 */
namespace ZenriDex.Core.Commands
{
    using System;

    [AttributeUsage(AttributeTargets.Class)]
    public class CommandImplementationAttribute : Attribute
    {
        public CommandImplementationAttribute(string name)
        {
            this.Name = name;
        }

        public string Name { get; }
    }
}
