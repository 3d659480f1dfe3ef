using System;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace ZenriDex.Core.Communication
{
    /// <summary>
    /// Messages as UTF-8 JSON. The type name travels with each message, so a receiver gets its
    /// runtime type back (listeners test for it), private nested message classes included.
    /// </summary>
    public class JsonMessageProtocol : IMessageProtocol
    {
        private static readonly JsonSerializerSettings Settings = new JsonSerializerSettings
        {
            TypeNameHandling = TypeNameHandling.Auto,
            Converters = { new ExceptionConverter() }
        };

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

        /// <summary>
        /// An exception in a message (a command's or a recipe's failure) whose type cannot be
        /// rebuilt from JSON, as HttpRequestException, arrives as an Exception with its message.
        /// </summary>
        private class ExceptionConverter : JsonConverter
        {
            private static readonly JsonSerializer Plain = JsonSerializer.Create(new JsonSerializerSettings { TypeNameHandling = TypeNameHandling.Auto });

            public override bool CanWrite => false;

            public override bool CanConvert(Type objectType) => typeof(Exception).IsAssignableFrom(objectType);

            public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
            {
                var json = JToken.Load(reader);
                try
                {
                    return json.ToObject(objectType, Plain);
                }
                catch (JsonSerializationException)
                {
                    return new Exception((string)json["Message"]);
                }
            }

            public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer) => throw new NotSupportedException();
        }
    }
}
