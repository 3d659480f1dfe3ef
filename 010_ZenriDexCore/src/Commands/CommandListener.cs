/*
 * Subscribes to the message bus at construction and passes every incoming CommandRequest to the
 * executor. It publishes any non-null response back on the same bus. Dispose unsubscribes and then
 * disposes the bus.
 */
namespace ZenriDex.Core.Commands
{
    using System;

    using ZenriDex.Core.Communication;
    using ZenriDex.Core.Communication.Messages;

    public class CommandListener : IEventDrivenService
    {
        private readonly ICommandExecutor _executor;
        private readonly IMessageBus _bus;

        public CommandListener(ICommandExecutor executor, IMessageBus bus)
        {
            this._executor = executor;
            this._bus = bus;

            this._bus.MessageReceived += this.MessageReceived;
        }

        /// <inheritdoc />
        public void Dispose()
        {
            this._bus.MessageReceived -= this.MessageReceived;
            this._bus?.Dispose();
        }

        private async void MessageReceived(object sender, Message e)
        {
            // Messages of any other type are ignored here.
            if (!(e is CommandRequest request))
            {
                return;
            }

            var response = await this._executor.Execute(request);
            // A null response means the executor ignored the request, and such requests get no
            // reply.
            if (response != default)
            {
                _bus.Publish(response);
            }
        }
    }
}
