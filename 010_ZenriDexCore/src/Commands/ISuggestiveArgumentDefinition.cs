/*
 * Lets an argument definition offer suggestions as a string-to-string dictionary.
 */
using System.Collections.Generic;

namespace ZenriDex.Core.Commands
{
    public interface ISuggestiveArgumentDefinition
    {
        IDictionary<string, string> Suggestions { get; }
    }
}
