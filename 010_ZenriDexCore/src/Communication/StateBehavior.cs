/*
 * Mirrors keyed state messages between a pipe server and its clients. Both sides store each
 * IStateMessage by its Key, replacing older ones and deleting the key when Clear is set. The
 * server also sends every stored message to each newly connected client, so a late joiner gets the
 * current state.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using ZenriDex.Core.Communication.Messages;

namespace ZenriDex.Core.Communication
{
    public static class StateBehavior
    {
        public abstract class StateBehaviorBase
        {
            public IReadOnlyDictionary<string, IStateMessage> Messages
            {
                get
                {
                    // The wrapper is read-only but not a copy, so later messages show through it.
                    return new ReadOnlyDictionary<string, IStateMessage>(InternalMessages);
                }
            }

            protected void MessageReceived(IMessage message)
            {
                // Messages that are not IStateMessage are ignored, including a null coming from
                // the callers' as-casts.
                if (message is IStateMessage stateMessage)
                {
                    if (stateMessage.Clear)
                    {
                        InternalMessages.TryRemove(stateMessage.Key, out _);
                    }
                    else
                    {
                        // The update delegate ignores the old value, so the latest message for a
                        // key always wins.
                        InternalMessages.AddOrUpdate(stateMessage.Key, stateMessage, (id, _) => stateMessage);
                    }
                }
            }

            protected ConcurrentDictionary<string, IStateMessage> InternalMessages { get; } = new ConcurrentDictionary<string, IStateMessage>();
        }

        public class Server : StateBehaviorBase, IServerBehavior
        {
            private NamedPipeServerManager _pipe;

            public void Setup(NamedPipeServerManager pipe)
            {
                _pipe = pipe;
                pipe.Received += (sender, args) =>
                {
                    MessageReceived(args.Message as IMessage);
                };
                pipe.Connected += Connected;
            }

            private async void Connected(object sender, ConnectionEventArgs e)
            {
                // The Values of a ConcurrentDictionary are a snapshot, so messages that arrive
                // during the replay are not sent by this loop. Each stored message goes only to
                // the connection that just joined.
                foreach (var internalMessage in InternalMessages.Values)
                {
                    await _pipe.Send(e.ConnectionId, internalMessage);
                }
            }
        }

        public class Client : StateBehaviorBase, IClientBehavior
        {
            public void Setup(NamedPipeClient pipe)
            {
                pipe.Received += (sender, args) =>
                {
                    MessageReceived(args.Message as IMessage);
                };
            }
        }
    }
}
