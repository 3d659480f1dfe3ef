using Newtonsoft.Json;

namespace ZenriDex.Core.Settings
{
    public static class ObjectCopier
    {
        /// <summary>
        /// A deep copy made by a round trip through the JSON that the configuration file uses, so
        /// parameter values come back as they do from the file (enums as numbers).
        /// </summary>
        public static T Clone<T>(T source)
        {
            return source == null ? default(T) : JsonConvert.DeserializeObject<T>(JsonConvert.SerializeObject(source));
        }
    }
}
