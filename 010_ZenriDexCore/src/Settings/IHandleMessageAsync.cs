/*
 * Awaitable handler for messages of one Message-derived type.
 */
using System.Threading.Tasks;
using ZenriDex.Core.Communication.Messages;

namespace ZenriDex.Core.Settings
{
    public interface IHandleMessageAsync<T> where T : Message
    {
        Task HandleMessage(T message);
    }
}
