/*
 * Listens on the message bus for command requests, runs each through the executor's generic
 * Execute chosen by reflection, and publishes the awaited response on the same bus. The
 * subscription lasts from construction until Dispose, which also disposes the bus.
 */
using System;
using ZenriDex.Core.Communication;
using ZenriDex.Core.Communication.Messages;
using Task = System.Threading.Tasks.Task;

namespace ZenriDex.Core.Commands
{
    /// <summary>
    /// Handles command requests.
    /// </summary>
    internal class CommandTransport : IEventDrivenService, IDisposable
    {
        private readonly ICommandExecutor _executor;
        private readonly ICommandRegistry _registry;
        private readonly IMessageBus _bus;

        public CommandTransport(
            ICommandExecutor executor,
            ICommandRegistry registry,
            IMessageBus bus)
        {
            _executor = executor;
            _registry = registry;
            _bus = bus;
            _bus.MessageReceived += MessageReceived;
        }

        public void Dispose()
        {
            _bus.MessageReceived -= MessageReceived;
            _bus?.Dispose();
        }

        private async void MessageReceived(object sender, Message e)
        {
            // Other message types on the shared bus are ignored.
            if (!(e is CommandRequest commandRequest))
            {
                return;
            }

            Type commandRequestType = commandRequest.GetType();
            var commandResponseType = _registry.GetResponseTypeForCommand(commandRequest.CommandName);
            // Execute is closed over the request's runtime type and the response type the registry
            // holds for that command name.
            var generic = _executor.GetType().GetMethod("Execute").MakeGenericMethod(commandRequestType, commandResponseType);
            var task = (Task) generic.Invoke(_executor, new object[] { e });

            await task;

            // The task's generic type is known only at run time, so its Result is read by
            // reflection.
            var response = (CommandResponse) task.GetType().GetProperty("Result").GetValue(task);

            _bus.Publish(response);
        }
    }
}
