using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using ZenriDex.Core.Communication.Messages;

namespace ZenriDex.Core.Communication
{
    /// <summary>
    /// The message bus of a process, over its client pipe: what one client publishes, the hub hands
    /// to every client.
    /// </summary>
    public class NamedPipeMessageBusAdapter : IMessageBus
    {
        private readonly NamedPipeClient _client;
        private readonly ApplicationPart _part;

        public NamedPipeMessageBusAdapter(NamedPipeClient client, ApplicationPart part)
        {
            _client = client;
            _part = part;
            _client.Received += (sender, args) =>
            {
                // Every part answers a ping, so that a pinger learns which parts run.
                if (args.Message is Ping ping)
                    Publish(new Pong { InResponseTo = ping.Id });
                if (args.Message is Message message)
                    MessageReceived?.Invoke(this, message);
            };
        }

        public event EventHandler<Message> MessageReceived;

        public int ClientCount => _client.Get<ClientCountBehavior.Client>().ClientCount;

        /// <summary>
        /// Stamps the message with this part and the time, and sends it without waiting.
        /// </summary>
        public void Publish(Message message)
        {
            message.Sender = _part;
            message.Sent = DateTime.Now;
            _client.Send(message);
        }

        /// <summary>
        /// Ends once the hub has counted this client (it tells every client the count), so that
        /// ClientCount is known to whoever waits for answers.
        /// </summary>
        public async Task Connect()
        {
            await _client.Connect();
            while (ClientCount == 0)
            {
                await Task.Delay(10);
            }
        }

        public T GetStateMessage<T>(string key) where T : IStateMessage
        {
            return States.TryGetValue(key, out var message) ? (T)message : default;
        }

        public IList<IStateMessage> GetStateMessages()
        {
            return States.Values.ToList();
        }

        public void Dispose()
        {
            _client.Dispose();
        }

        private IReadOnlyDictionary<string, IStateMessage> States => _client.Get<StateBehavior.Client>().Messages;
    }
}
