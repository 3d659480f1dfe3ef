/*
 * Wraps an IMessageBus so that messages published before Connect has finished are kept in a list
 * and then sent in their original order once the inner bus connects. Events, the client count,
 * state messages and disposal all pass straight through to the inner bus.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using ZenriDex.Core.Communication.Messages;

namespace ZenriDex.Core.Communication
{
    internal sealed class MessageBusQueueingDecorator : IMessageBus
    {
        private readonly IMessageBus _bus;
        private bool _isConnected;
        private readonly List<Message> _queue = new List<Message>();

        public MessageBusQueueingDecorator(IMessageBus bus) { _bus = bus; }

        public void Dispose() { _bus.Dispose(); }

        public event System.EventHandler<Message> MessageReceived
        {
            add => _bus.MessageReceived += value;
            remove => _bus.MessageReceived -= value;
        }

        public int ClientCount => _bus.ClientCount;

        public T GetStateMessage<T>(string key) where T : IStateMessage { return _bus.GetStateMessage<T>(key); }

        public IList<IStateMessage> GetStateMessages() { return _bus.GetStateMessages(); }

        public void Publish(Message message)
        {
            if (_isConnected)
            {
                _bus.Publish(message);
            }
            else
            {
                _queue.Add(message);
            }
        }

        public async Task Connect()
        {
            await _bus.Connect();
            // The flag is set before the flush so that Publish inside the loop sends directly.
            // Otherwise it would add to the list being iterated, and the enumerator would throw.
            _isConnected = true;

            foreach (var msg in _queue)
            {
                Publish(msg);
            }
            _queue.Clear();
        }
    }
}
