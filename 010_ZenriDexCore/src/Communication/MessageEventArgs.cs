/*
 * Event arguments that wrap a single message object of any type for handlers.
 */
using System;

namespace ZenriDex.Core.Communication
{
    public class MessageEventArgs : EventArgs
    {
        public MessageEventArgs(object message)
        {
            Message = message;
        }

        public object Message { get; }
    }
}
