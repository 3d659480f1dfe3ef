/*
 * Root of all triggers. Its JsonConverter attribute routes JSON through TriggerJsonConverter, and
 * NormalizedName repeats the attribute's type string.
 */
using NuGet;

namespace ZenriDex.Core.Settings.Triggers
{
    [Newtonsoft.Json.JsonConverter(typeof(TriggerJsonConverter))]
    public abstract class TriggerConfiguration
    {
        [Newtonsoft.Json.JsonIgnore]
        public string NormalizedName => GetType().GetCustomAttribute<TriggerAttribute>()?.Type;
    }
}
