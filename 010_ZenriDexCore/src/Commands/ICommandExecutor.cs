/*
 * Runs a command request asynchronously and yields a response, not a command result.
 */
using System.Threading.Tasks;

namespace ZenriDex.Core.Commands
{
    public interface ICommandExecutor
    {
        Task<CommandResponse> Execute(CommandRequest request);
    }
}
