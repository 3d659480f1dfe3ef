using Newtonsoft.Json;

namespace ZenriDex.Core.Settings
{
    /// <summary>
    /// A way to divide a monitor into regions; RegionJsonConverter keeps the kind in "type".
    /// </summary>
    [JsonConverter(typeof(RegionJsonConverter))]
    public abstract class RegionConfiguration
    {
        public abstract string Type { get; }

        public string Name { get; set; }
    }
}
