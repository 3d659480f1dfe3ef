/*
 * Implements ISerializer with Newtonsoft JSON, writing camelCase names on one line by default.
 * DeserializeSignature does not serialize the payload again: a converter attached to Data records
 * the reader's line and column before and after the payload object, and that span is cut out of
 * the original text. The verifier therefore checks the exact payload characters inside the
 * envelope, which for compact output are the same text Serialize produced for the payload alone.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Serialization;
using System;
using System.Globalization;
using System.Linq;
using System.Text;

namespace GarneNo.Rett.Serializer.JSON
{
    class JsonSerializer : ISerializer
    {
        /// <summary>
        /// These default settings give the compact single-line form, with ISO dates and invariant
        /// culture, that signing relies on.
        /// </summary>
        private readonly JsonSerializerSettings _serializerSettings;
        public JsonSerializer()
        {
            _serializerSettings = new JsonSerializerSettings
            {
                DateFormatHandling = DateFormatHandling.IsoDateFormat,
                ContractResolver = new CamelCasePropertyNamesContractResolver(),
                Culture = CultureInfo.InvariantCulture,
                Formatting = Formatting.None
            };
        }

        public JsonSerializer(JsonSerializerSettings serializerSettings)
        {
            _serializerSettings = serializerSettings;
        }

        public T Deserialize<T>(byte[] data)
        {
            return JsonConvert.DeserializeObject<T>(Encoding.UTF8.GetString(data), _serializerSettings);
        }

        public byte[] Serialize<T>(T data)
        {
            return Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(data, _serializerSettings));
        }

        /// <summary>
        /// Read-only record type: Data receives the payload's text span instead of its value.
        /// </summary>
        private class CustomDeserializedSignature
        {
            public string Signature { get; set; }
            [JsonConverter(typeof(CustomConverter))]
            public (
                (int beginLine, int beginPos) beginPos, 
                (int endLine, int endPos) endPos
            ) Data { get; set; }
        }

        private class CustomConverter : JsonConverter
        {
            public override bool CanConvert(Type objectType)
            {
                return true;
            }

            /// <summary>
            /// LinePosition counts the characters read through the current token; on entry the
            /// reader sits on the opening brace, so a brace at zero-based index 26 gives 27.
            /// </summary>
            public override object ReadJson(JsonReader reader, Type objectType, object existingValue, Newtonsoft.Json.JsonSerializer serializer)
            {
                var textReader = reader as JsonTextReader;
                var beginPos = (textReader.LineNumber, textReader.LinePosition);
                // Loading only moves the reader to the matching closing brace; the parsed object
                // is discarded.
                JObject.Load(reader);
                var endPos = (textReader.LineNumber, textReader.LinePosition);
                return (beginPos, endPos);
            }

            /// <summary>
            /// Writing is never needed because this private type is only deserialized.
            /// </summary>
            public override void WriteJson(JsonWriter writer, object value, Newtonsoft.Json.JsonSerializer serializer)
            {
                throw new NotSupportedException();
            }
        }

        public DeserializedSignature DeserializeSignature(byte[] data)
        {
            var dataString = Encoding.UTF8.GetString(data);
            // Newtonsoft matches property names case-insensitively by default, so the camelCase
            // "signature" and "data" still bind.
            var deserialized = JsonConvert.DeserializeObject<CustomDeserializedSignature>(dataString);
            var splitData = dataString.Split(new[] {Environment.NewLine}, StringSplitOptions.None)
                .Skip(deserialized.Data.beginPos.Item1 - 1).Take(deserialized.Data.endPos.Item1 - deserialized.Data.beginPos.Item1 + 1).ToList();
            // The last line is cut before the first so both cuts use the original columns; for
            // {"signature":"abc","data":{"a":1}} the end column 33 keeps through the inner brace,
            // then column 27 starts the slice at index 26, leaving {"a":1}.
            splitData[splitData.Count - 1] = splitData[splitData.Count - 1].Substring(0, deserialized.Data.endPos.Item2);
            splitData[0] = splitData[0].Substring(deserialized.Data.beginPos.Item2 - 1);
            return new DeserializedSignature
            {
                Signature = deserialized.Signature,
                Data = Encoding.UTF8.GetBytes(string.Join(Environment.NewLine, splitData))
            };
        }
    }
}
