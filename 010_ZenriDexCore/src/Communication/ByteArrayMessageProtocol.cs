/*
 * Pass-through protocol: Decode returns the bytes as they are, and Encode returns null for any
 * object that is not a byte array.
 */
namespace ZenriDex.Core.Communication
{
    public class ByteArrayMessageProtocol : IMessageProtocol
    {
        public object Decode(byte[] message)
        {
            return message;
        }

        public byte[] Encode(object message)
        {
            return message as byte[];
        }
    }
}
