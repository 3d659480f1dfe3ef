using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Serilog;
using ZenriDex.Core.Native;
using ZenriDex.Core.Native.Windows;
using ZenriDex.Core.Settings;

namespace ZenriDex.Core.Shims
{
    /// <summary>
    /// Applies the compatibility shims to windows: a shim matches a window by its class or its
    /// process name, and counts while it is enabled (by default, or as the user toggled it). A
    /// window can also carry the shims' flags as window properties.
    /// </summary>
    internal class CompatibilityShimsManager : ICompatibilityShimsManager
    {
        private readonly ICompatibilityShimsStore _store;
        private readonly IConfigurationManager _configurationManager;
        private readonly ILogger _logger;

        /// <summary>
        /// Read again whenever the store was saved since, in this process or another.
        /// </summary>
        private readonly Cache<ICollection<Shim>> _shims;

        public CompatibilityShimsManager(ICompatibilityShimsStore store, IConfigurationManager configurationManager, ILogger logger)
        {
            _store = store;
            _configurationManager = configurationManager;
            _logger = logger;
            _shims = Cache<ICollection<Shim>>.Of(() => _store.GetAsync().GetAwaiter().GetResult()).WhileUnchanged(() => _store.LastUpdate);
        }

        public ICollection<Shim> Shims => _shims.Value;

        public bool IsIgnoredWindow(ISystemWindow window) => Applies(window, WindowProperties.CompatibilityIgnore, s => s.Ignore);

        public void IgnoreWindow(ISystemWindow window) => window.SetProperty(WindowProperties.CompatibilityIgnore, 1);

        public bool WindowEmulatesMaximize(ISystemWindow window) => Applies(window, WindowProperties.CompatibilityEmulatesMaximize, s => s.EmulatesMaximize);

        public bool CanSubclassWindow(ISystemWindow window) => !Applies(window, WindowProperties.CompatibilityNosubclass, s => s.DisableSubclassing);

        public IDisposable SetTemporaryFlag(ISystemWindow window, string flag)
        {
            window.SetProperty(flag, 1);
            return new Disposable(() => window.RemoveProperty(flag));
        }

        /// <summary>
        /// Downloads the current shims from ZenriDex's site and stores them.
        /// </summary>
        public async Task UpdateShimsAsync()
        {
            using (var client = new HttpClient())
            {
                var json = await client.GetStringAsync(new Uri(Constants.BaseUri, "api/shims"));
                var shims = JsonConvert.DeserializeObject<List<Shim>>(json);
                await _store.SaveAsync(shims);
                _logger.Information("Updated {count} compatibility shims", shims.Count);
            }
        }

        private bool Applies(ISystemWindow window, string property, Func<Shim, bool> feature)
        {
            return window.GetProperty(property) != 0 || Shims.Where(feature).Where(IsEnabled).Any(s => Matches(s, window));
        }

        private bool IsEnabled(Shim shim)
        {
            var toggled = _configurationManager.Configuration?.Shims?.Toggled;
            return !shim.CanDisable || toggled == null || !toggled.TryGetValue(shim.Id, out var enabled) ? shim.DefaultEnabled : enabled;
        }

        private static bool Matches(Shim shim, ISystemWindow window)
        {
            return shim.WindowClasses.Contains(window.WindowClass, StringComparer.OrdinalIgnoreCase)
                || (shim.Processes.Any() && shim.Processes.Contains(window.Process?.ProcessName, StringComparer.OrdinalIgnoreCase));
        }
    }
}
