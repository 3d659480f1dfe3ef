/*
 * Contract for one runnable command: it takes a request and asynchronously yields its result.
 */
using System.Threading.Tasks;

namespace ZenriDex.Core.Commands
{
    public interface ICommand
    {
        Task<CommandResult> Execute(CommandRequest request);
    }
}
