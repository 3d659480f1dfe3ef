using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace ZenriDex.Core.Settings
{
    /// <summary>
    /// Reads and writes a region configuration as a flat object whose "type" names its kind, the
    /// way TriggerJsonConverter does for triggers.
    /// </summary>
    public class RegionJsonConverter : JsonConverter
    {
        /// <summary>
        /// This is built on first use. It maps each concrete region class to its Type in lower
        /// case. Each class needs a parameterless constructor, and two classes with the same Type
        /// make ToDictionary throw.
        /// </summary>
        private static readonly Lazy<Dictionary<string, Type>> Kinds = new Lazy<Dictionary<string, Type>>(() =>
            typeof(RegionConfiguration).Assembly.GetTypes()
                .Where(t => typeof(RegionConfiguration).IsAssignableFrom(t) && !t.IsAbstract)
                .ToDictionary(t => ((RegionConfiguration)Activator.CreateInstance(t)).Type.ToLowerInvariant()));

        public override bool CanConvert(Type objectType) => typeof(RegionConfiguration).IsAssignableFrom(objectType);

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            var region = new JObject { { "type", ((RegionConfiguration)value).Type } };
            // Only properties with both a getter and a setter are written, so Populate can set
            // every one back. Null values are left out.
            foreach (var property in value.GetType().GetProperties().Where(p => p.CanRead && p.CanWrite))
            {
                if (property.GetValue(value) is object propertyValue)
                {
                    // Values go through the serializer so its settings and converters also apply
                    // to nested values.
                    region.Add(property.Name, JToken.FromObject(propertyValue, serializer));
                }
            }
            region.WriteTo(writer);
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            if (reader.TokenType == JsonToken.Null)
            {
                return null;
            }

            var item = JObject.Load(reader);
            var kind = item.Value<string>("type");
            // The kind is compared in lower case on both sides, so the case of "type" in the file
            // does not matter.
            if (kind == null || !Kinds.Value.TryGetValue(kind.ToLowerInvariant(), out var type))
            {
                throw new JsonSerializationException($"Unknown region type '{kind}'");
            }

            var region = Activator.CreateInstance(type);
            serializer.Populate(item.CreateReader(), region);
            return region;
        }
    }
}
