/*
 * Routes window messages by id. At construction, each handler is listed under every id it
 * declares, in the order the handlers are supplied. Dispatch then calls the handlers for the
 * message's id in that order.
 */
using System.Collections.Generic;
using System.Windows.Forms;

namespace ZenriDex.Companion.MessageHandlers
{
    internal class WindowMessageHandlerDispatcher
    {
        public WindowMessageHandlerDispatcher(IEnumerable<IWindowMessageHandler> handlers)
        {
            _handlers = new Dictionary<int, IList<IWindowMessageHandler>>();
            foreach (var handler in handlers)
            {
                foreach (var messageId in handler.WindowMessages)
                {
                    if (!_handlers.ContainsKey(messageId))
                    {
                        _handlers[messageId] = new List<IWindowMessageHandler>();
                    }
                    // A handler that declares the same id twice is added twice and runs twice per
                    // message.
                    _handlers[messageId].Add(handler);
                }
            }
        }

        private readonly IDictionary<int, IList<IWindowMessageHandler>> _handlers;

        public void Dispatch(Message message)
        {
            // Messages whose id has no handler are ignored.
            if (_handlers.ContainsKey(message.Msg))
            {
                foreach (var messageHandler in _handlers[message.Msg])
                {
                    messageHandler.Act(message);
                }
            }
        }
    }
}
