using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using Newtonsoft.Json;
using ZenriDex.Core.Settings;

namespace ZenriDex.Core.Shims
{
    /// <summary>
    /// Keeps the last downloaded compatibility shims as shims.json in the configuration folder.
    /// </summary>
    internal class CompatibilityShimsStore : ICompatibilityShimsStore
    {
        private readonly string _path;

        public CompatibilityShimsStore(IConfigurationLocation location)
        {
            _path = Path.Combine(location.Folder, "shims.json");
        }

        /// <summary>
        /// This is null until shims have been saved once. The file's write time in UTC stands for
        /// the last update.
        /// </summary>
        public DateTime? LastUpdate => File.Exists(_path) ? File.GetLastWriteTimeUtc(_path) : (DateTime?)null;

        public Task SaveAsync(IEnumerable<Shim> shims)
        {
            // The folder may not exist yet on the first save.
            Directory.CreateDirectory(Path.GetDirectoryName(_path));
            File.WriteAllText(_path, JsonConvert.SerializeObject(shims, Formatting.Indented));
            return Task.CompletedTask;
        }

        public Task<ICollection<Shim>> GetAsync()
        {
            // A missing file gives an empty list rather than null.
            ICollection<Shim> shims = File.Exists(_path)
                ? JsonConvert.DeserializeObject<List<Shim>>(File.ReadAllText(_path))
                : new List<Shim>();
            return Task.FromResult(shims);
        }
    }
}
