/*
 * Keeps named region presets inside the shared configuration. Reads go straight to its Presets
 * list, and saves go through the configuration manager's update callback, so each name holds at
 * most one preset after a save.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using ZenriDex.Core.Settings;

namespace ZenriDex.Core.Regions
{
    internal class PresetManager : IPresetManager
    {
        private readonly IConfigurationManager _configurationManager;

        public PresetManager(IConfigurationManager configurationManager)
        {
            _configurationManager = configurationManager;
        }

        public ICollection<RegionConfiguration> All => _configurationManager.Configuration.Presets;

        /// <summary>
        /// Names are matched ignoring case under the invariant culture, and presets with a null
        /// name never match. The first match wins, and null comes back when nothing matches.
        /// </summary>
        public RegionConfiguration Get(string name) 
            => _configurationManager.Configuration.Presets.EmptyIfNull().FirstOrDefault(p => p.Name?.Equals(name, StringComparison.InvariantCultureIgnoreCase) ?? false);

        public Task SavePreset(RegionConfiguration preset)
        {
            return _configurationManager.UpdateConfiguration(configuration =>
            {
                // Creates and stores a list when Presets is null, so saving works on a fresh
                // configuration.
                var presets = configuration.Presets ?? (configuration.Presets = new List<RegionConfiguration>());
                var existingPreset = presets.EmptyIfNull().FirstOrDefault(p => p.Name?.Equals(preset.Name, StringComparison.InvariantCultureIgnoreCase) ?? false);
                if (existingPreset != null)
                {
                    // Removing before adding makes the save replace the old preset. Saving
                    // "default" over "Default" keeps the new object, and it moves to the end of
                    // the list.
                    presets.Remove(existingPreset);
                }
                presets.Add(preset);
            });
        }
    }
}
