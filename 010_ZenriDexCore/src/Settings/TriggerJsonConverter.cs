/*
 * Converts trigger configurations to and from JSON. On writing, it emits a "type" field taken from
 * the class's TriggerAttribute, followed by each readable, non-ignored property with a non-null
 * value. On reading, it looks up the type string in a lazily built map of every concrete
 * attributed class in TriggerConfiguration's assembly, creates that class and populates it from
 * the same JSON object.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using ZenriDex.Core.Settings.Triggers;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace ZenriDex.Core.Settings
{
    public class TriggerJsonConverter : JsonConverter
    {
        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            var jObject = new JObject();
            var valueType = value.GetType();
            // The runtime class must carry TriggerAttribute, otherwise the Type read here fails.
            var typeString = valueType.GetCustomAttribute<TriggerAttribute>().Type;
            jObject.Add("type", typeString);

            // Names are written as declared in the class, not through the serializer's naming
            // rules. NormalizedName is excluded by its JsonIgnore.
            foreach (var prop in valueType.GetProperties().Where(p => p.CanRead).Where(p => p.GetCustomAttribute<JsonIgnoreAttribute>() == null))
            {
                if (prop.CanRead)
                {
                    // Null values are skipped entirely, so a null Window or Hotkey is left out of
                    // the output.
                    if (prop.GetValue(value, null) is object propVal)
                    {
                        // Values go through the same serializer, so its settings and converters
                        // apply to nested values.
                        jObject.Add(prop.Name, JToken.FromObject(propVal, serializer));
                    }
                }
            }
            jObject.WriteTo(writer);
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            // Anything other than an object, including a JSON null, is rejected.
            if (reader.TokenType != JsonToken.StartObject)
            {
                throw new JsonSerializationException("Expected object");
            }

            // Load the JSON for the object from the reader and find the type property
            var item = JToken.ReadFrom(reader) as JObject;
            // Keys in lookup are lower-cased, and so is the stored type string before the lookup.
            if (item.TryGetValue("type", out var typeString))
            {
                // Create a new object based on the value of the property
                var value = Activator.CreateInstance(lookup.Value[typeString.ToObject<string>().ToLowerInvariant()]);

                // Populate the object using the same deserializer
                serializer.Populate(item.CreateReader(), value);
                // Populate reads from a fresh reader over the loaded object, so the original
                // reader has already moved past it.
                return value;
            }

            // An object whose type is not in the lookup fails earlier with the dictionary's
            // KeyNotFoundException rather than this one.
            throw new JsonSerializationException("Missing type");
        }

        public override bool CanConvert(Type objectType)
        {
            try
            {
                // Only TriggerAttribute declared on the class itself counts, so the abstract base
                // and the shared bases are not convertible. Any exception while checking is
                // treated as false.
                return typeof(TriggerConfiguration).IsAssignableFrom(objectType) && objectType.GetCustomAttribute(typeof(TriggerAttribute), false) != null;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Built once, on the first read. ToDictionary throws if two classes have type strings that
        /// match after lower-casing, for example "Window:Opened" and "window:opened".
        /// </summary>
        private static readonly Lazy<Dictionary<string, Type>> lookup = new Lazy<Dictionary<string, Type>>(() =>
        {
            return Assembly.GetAssembly(typeof(TriggerConfiguration)).DefinedTypes
                .Where(t => t.IsClass && !t.IsAbstract)
                .Where(t => t.GetCustomAttribute<TriggerAttribute>() != null)
                .ToDictionary(t => t.GetCustomAttribute<TriggerAttribute>().Type.ToLowerInvariant(), t => t.AsType());
        });
    }
}
