/*
 * Handles messages of one Message-derived type synchronously; IHandleMessageAsync is the awaitable
 * form.
 */
using ZenriDex.Core.Communication.Messages;

namespace ZenriDex.Core.Settings
{
    public interface IHandleMessage<T> where T : Message
    {
        void HandleMessage(T message);
    }
}
