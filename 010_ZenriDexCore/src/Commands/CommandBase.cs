/*
 * Bridges the untyped command interface to a typed one: the public Execute checks the request's
 * runtime type and hands it to the subclass's typed Execute, returning its result as the base
 * result type.
 */
namespace ZenriDex.Core.Commands
{
    using System;
    using System.Threading.Tasks;

    public abstract class CommandBase<TRequest, TResult> : ICommand
        where TRequest : CommandRequest
        where TResult : CommandResult
    {
        /// <inheritdoc />
        public async Task<CommandResult> Execute(CommandRequest req)
        {
            // A request of any other type, or null, fails this pattern test and throws instead of
            // reaching the subclass.
            if (!(req is TRequest request))
            {
                throw new ArgumentException(
                    "Invalid command request passed to command.",
                    nameof(req));
            }

            return await this.Execute(request);
        }

        protected abstract Task<TResult> Execute(TRequest request);
    }
}
