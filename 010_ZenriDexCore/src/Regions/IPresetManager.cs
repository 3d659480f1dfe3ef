/*
 * Holds region presets: list them all, save one asynchronously, or look one up by name.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using ZenriDex.Core.Settings;

namespace ZenriDex.Core.Regions
{
    public interface IPresetManager
    {
        ICollection<RegionConfiguration> All { get; }

        Task SavePreset(RegionConfiguration preset);

        RegionConfiguration Get(string name);
    }
}
