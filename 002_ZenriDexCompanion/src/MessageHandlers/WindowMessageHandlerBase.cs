/*
 * Maps message names to registered window message ids. Each name is passed to
 * RegisterWindowMessage and then allowed through ChangeWindowMessageFilter. The resulting ids are
 * what WindowMessages exposes, and Act maps an incoming id back to its name for the subclass.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using ZenriDex.Core.Native.Windows.Imports;

namespace ZenriDex.Companion.MessageHandlers
{
    public abstract class WindowMessageHandlerBase : IWindowMessageHandler
    {
        protected abstract void ActInternal(string messageName, Message message);

        protected WindowMessageHandlerBase(string message)
            : this(new[] { message })
        {
        }

        protected WindowMessageHandlerBase(params string[] messages)
        {
            _messages = new Dictionary<string, int>();
            foreach (var message in messages)
            {
                // A name given twice overwrites its own entry, so each name keeps one id.
                _messages[message] = NativeMethods.RegisterWindowMessage(message);
                NativeMethods.ChangeWindowMessageFilter((uint)_messages[message], ChangeWindowMessageFilterExAction.Allow);
            }
        }

        public IEnumerable<int> WindowMessages => _messages.Values;

        private readonly IDictionary<string, int> _messages;

        public void Act(Message message)
        {
            // An id not registered here yields a null name, since FirstOrDefault returns a default
            // pair.
            var messageName = _messages.FirstOrDefault(m => m.Value == message.Msg).Key;
            ActInternal(messageName, message);
        }
    }
}
