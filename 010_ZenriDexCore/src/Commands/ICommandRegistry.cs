/*
 * Lists the known localized command definitions, builds a request from a command name and its
 * named arguments, and reports the response type for a given command name.
 */
using System;
using System.Collections.Generic;

namespace ZenriDex.Core.Commands
{
    public interface ICommandRegistry
    {
        IReadOnlyCollection<LocalizedCommandDefinition> Definitions { get; }

        CommandRequest CreateRequest(string name, IDictionary<string, object> arguments);

        Type GetResponseTypeForCommand(string name);
    }
}
