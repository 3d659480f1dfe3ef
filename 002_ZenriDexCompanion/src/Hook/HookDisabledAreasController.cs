/*
 * Tells the hook which screens to leave alone. A monitor's working area is sent as disabled when
 * it equals one of the regions. The full list is pushed once at initialisation and again whenever
 * regions change.
 */
using System.Linq;
using System.Threading.Tasks;
using Serilog;
using ZenriDex.Core.Native;
using ZenriDex.Core.Regions;
using ZenriDex.Core.Settings;

namespace ZenriDex.Companion.Hook
{
    internal class HookDisabledAreasController : IAsyncInitializerService
    {
        private readonly IHookMethods _hookMethods;
        private readonly IRegionService _regionService;
        private readonly ILogger _logger;

        public HookDisabledAreasController(IHookMethods hookMethods, IRegionService regionService, ILogger logger)
        {
            _hookMethods = hookMethods;
            _regionService = regionService;
            _logger = logger;
            _regionService.RegionsChanged += (sender, args) => Update();
        }

        public Task InitializeAsync()
        {
            Update();
            return Task.CompletedTask;
        }

        private void Update()
        {
            // Rectangle equality compares position and size, so a region that is off by one pixel
            // does not disable that screen. When nothing matches, an empty array is sent.
            var disabledAreas = Monitor.AttachedMonitors.Select(m => m.WorkingArea).Where(a => _regionService.Regions.Contains(a)).ToArray();
            _hookMethods.SetDisabledAreas(disabledAreas);
            _logger.Debug("Notified hook of {DisabledAreaCount} disabled areas.", disabledAreas.Length);
        }
    }
}
