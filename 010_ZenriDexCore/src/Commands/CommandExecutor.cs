/*
 * Routes a command request to the command whose implementation attribute carries the request's
 * command name. It wraps that command's result or exception in a response tied to the request's
 * Id. Unknown names yield null rather than a response.
 */
namespace ZenriDex.Core.Commands
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading.Tasks;

    public class CommandExecutor : ICommandExecutor
    {
        private readonly IDictionary<string, ICommand> _commands;

        public CommandExecutor(IEnumerable<ICommand> commands)
        {
            // The map is built once from the attribute name on each command's runtime type; two
            // commands with the same name make ToDictionary throw here.
            this._commands =
                commands.ToDictionary(c => c.GetType().GetAttribute<CommandImplementationAttribute>().Name, c => c);
        }

        /// <inheritdoc/>
        public async Task<CommandResponse> Execute(CommandRequest request)
        {
            if (!this._commands.ContainsKey(request.CommandName))
            {
                // Ignore request
                return default;
            }

            var command = this._commands[request.CommandName];
            if (command == default)
            {
                // Ignore request
                return default;
            }

            try
            {
                var result = await command.Execute(request);

                return new CommandResponse { InResponseTo = request.Id, WasExecuted = true, Result = result };
            }
            catch (Exception ex)
            {
                // Exceptions are returned, not rethrown, and WasExecuted is true here as well, so
                // callers must check Exception to tell failure from success.
                return new CommandResponse { InResponseTo = request.Id, WasExecuted = true, Exception = ex };
            }
        }
    }
}
