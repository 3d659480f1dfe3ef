/*
 * Message bus contract: connect asynchronously, publish outgoing messages, receive incoming ones
 * through MessageReceived, count clients, and read state messages by key or all at once. It is
 * disposable, so whoever holds it ends its lifetime.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using ZenriDex.Core.Communication.Messages;

namespace ZenriDex.Core.Communication
{
    public interface IMessageBus : IDisposable
    {
        event EventHandler<Message> MessageReceived;

        int ClientCount { get; }

        void Publish(Message message);

        Task Connect();

        T GetStateMessage<T>(string key) where T : IStateMessage;

        IList<IStateMessage> GetStateMessages();
    }
}
