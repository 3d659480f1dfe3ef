/*
 * A message that carries a Key naming a piece of state, plus a Clear flag.
 */
using ZenriDex.Core.Communication.Messages;

namespace ZenriDex.Core.Communication
{
    public interface IStateMessage : IMessage
    {
        string Key { get; }

        bool Clear { get; }
    }
}
