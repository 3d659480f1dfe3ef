/*
 * A write-only Newtonsoft.Json converter that writes any sequence of string-keyed pairs as a flat
 * JSON object, one property per key, in enumeration order. Reading throws NotSupportedException.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using System;

namespace ZenriDex.Core
{
    public class DictionaryJsonConverter<TValue> : JsonConverter
    {
        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            var dictionary = value as IEnumerable<KeyValuePair<string, TValue>>;
            writer.WriteStartObject();
            foreach (var kvp in dictionary)
            {
                writer.WritePropertyName(kvp.Key);
                // WriteValue writes the value directly rather than through the serializer, so only
                // values JsonWriter itself handles, such as strings and numbers, serialize.
                writer.WriteValue(kvp.Value);
            }
            writer.WriteEndObject();
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            throw new NotSupportedException();
        }

        public override bool CanConvert(Type objectType)
        {
            return typeof(IEnumerable<KeyValuePair<string, TValue>>).IsAssignableFrom(objectType);
        }
    }
}
