/*
 * Steps one monitor to the next preset in a user-given list. A blank Monitor defaults to
 * MonitorArgumentDefinition.Current. The monitor's active region name is found in the lowercased,
 * trimmed list, and the entry after it is looked up and applied through IRegionService, wrapping
 * to the start of the list.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Threading.Tasks;
using ZenriDex.Core.Native;
using ZenriDex.Core.Native.Windows;
using ZenriDex.Core.Regions;
using ZenriDex.Core.Settings;

namespace ZenriDex.Core.Commands.Regions
{
    [CommandImplementation("regions:cycle")]
    internal class CycleCommand : CommandBase<CycleCommand.Request, CycleCommand.Result>
    {
        private readonly IRegionService _regionService;
        private readonly IPresetManager _presetManager;

        public CycleCommand(IRegionService regionService, IPresetManager presetManager)
        {
            _regionService = regionService;
            _presetManager = presetManager;
        }

        protected override async Task<Result> Execute(Request request)
        {
            // A blank Monitor is replaced on the request object itself, so the caller's request
            // keeps the substituted value.
            if (string.IsNullOrWhiteSpace(request.Monitor))
            {
                request.Monitor = MonitorArgumentDefinition.Current;
            }
            var monitor = Monitor.AttachedMonitors.Find(request.Monitor);

            if (monitor == null)
            {
                throw new ArgumentException($"Could not find monitor matching {request.Monitor}");
            }

            var activeRegion = _regionService.GetActiveRegionForMonitor(monitor);
            // Both sides are lowercased, so matching ignores case. The list entries are also
            // trimmed, but the active region's name is not.
            var presets = request.Presets.Select(s => s.ToLowerInvariant().Trim()).ToList();
            var currentPresetIndex = presets.IndexOf(activeRegion.Name?.ToLowerInvariant());
            // With presets a, b, c: active b gives index 1 and next index 2 (c); active c gives
            // (2+1)%3 = 0 (a); a name not in the list gives -1 and so index 0 (a). An empty list
            // makes the modulo throw DivideByZeroException.
            var nextIndex = (currentPresetIndex + 1) % presets.Count;
            var requestedPreset = presets[nextIndex];

            // Get receives the lowercased name. A name with no preset throws ArgumentException
            // before anything is applied.
            var newPreset = _presetManager.Get(requestedPreset);
            if (newPreset == null)
            {
                throw new ArgumentException($"Could not find preset named '{requestedPreset}'.");
            }

            await _regionService.SetActiveRegionForMonitor(monitor, newPreset);

            return new Result { PresetName = newPreset.Name};
        }

        public class Request : CommandRequest
        {
            public override string CommandName { get; set; } = "regions:cycle";

            [Parameter(DefinitionType = typeof(MonitorArgumentDefinition))]
            public string? Monitor { get; set; }

            [Parameter(DefinitionType = typeof(MultiplePresetArgumentDefinition))]
            public string[] Presets { get; set; } = Array.Empty<string>();
        }

        public class Result : CommandResult
        {
            public string? PresetName { get; set; }
        }
    }
}
