/*
 * Declares a command that first checks whether it can run for an application part and request,
 * then asynchronously produces a typed result.
 */
using System.Threading.Tasks;
using ZenriDex.Core.Communication.Messages;

namespace ZenriDex.Core.Commands
{
    public interface ICommand<in TRequest, TResult> : ICommand
        where TRequest : CommandRequest
        where TResult : ICommandResult
    {
        bool CanExecute(ApplicationPart part, TRequest request);

        Task<TResult> Execute(TRequest request);
    }
}
