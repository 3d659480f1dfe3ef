/*
 * Converts message objects to bytes and back for transport.
 */
namespace ZenriDex.Core.Communication
{
    public interface IMessageProtocol
    {
        object Decode(byte[] message);

        byte[] Encode(object message);
    }
}
