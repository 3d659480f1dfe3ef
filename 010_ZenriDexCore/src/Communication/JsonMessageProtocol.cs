using System.Text;
using Newtonsoft.Json;

namespace ZenriDex.Core.Communication
{
    /// <summary>
    /// Messages as UTF-8 JSON. The type name travels with each message, so a receiver gets its
    /// runtime type back (listeners test for it), private nested message classes included.
    /// </summary>
    public class JsonMessageProtocol : IMessageProtocol
    {
        private static readonly JsonSerializerSettings Settings = new JsonSerializerSettings { TypeNameHandling = TypeNameHandling.Auto };

        public object Decode(byte[] message)
        {
            try
            {
                return JsonConvert.DeserializeObject<object>(Encoding.UTF8.GetString(message), Settings);
            }
            catch (JsonException ex)
            {
                throw new ProtocolViolationException(ex);
            }
        }

        public byte[] Encode(object message)
        {
            return Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(message, typeof(object), Settings));
        }
    }
}
