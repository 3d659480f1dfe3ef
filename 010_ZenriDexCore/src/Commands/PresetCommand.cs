/*
 * Applies a named preset as the active region configuration on one or more monitors. The preset is
 * looked up by name first, and an unknown name throws before any monitor is changed. Without a
 * monitor query, only the monitor of the foreground window is used. With a query, every attached
 * monitor that the query matches receives the preset.
 */
using System.Linq;
using System.Threading.Tasks;
using MahApps.Metro.IconPacks;
using ZenriDex.Core.Native;
using ZenriDex.Core.Native.Windows;
using ZenriDex.Core.Regions;

namespace ZenriDex.Core.Commands
{
    [Command("preset", PackIconModernKind.Manage)]
    class PresetCommand : ICommand<PresetCommand.Request, PresetCommand.Result>
    {
        private readonly IPresetManager _presetManager;
        private readonly IRegionService _regionService;
        private readonly ISystemWindowManager _windowManager;

        public PresetCommand(IPresetManager presetManager, IRegionService regionService, ISystemWindowManager windowManager)
        {
            _presetManager = presetManager;
            _regionService = regionService;
            _windowManager = windowManager;
        }

        public bool CanExecute(Communication.Messages.ApplicationPart part, Request request)
        {
            return part == Communication.Messages.ApplicationPart.Core;
        }

        public async Task<Result> Execute(Request request)
        {
            var preset = _presetManager.Get(request.Name);
            if (preset == null)
            {
                throw new System.ArgumentException($"Could not find preset '{request.Name}'.", nameof(Request.Name));
            }

            var monitors = string.IsNullOrWhiteSpace(request.Monitor) ? 
                new[] { Monitor.FromWindow(_windowManager.ForegroundWindow) }.AsEnumerable() : 
                Monitor.AttachedMonitors.Filter(request.Monitor);
            // Monitors are updated one at a time, each awaited before the next. A failure
            // therefore stops the loop, leaving the earlier monitors already changed.
            foreach (var monitor in monitors)
            {
                await _regionService.SetActiveRegionForMonitor(monitor, preset);
            }

            return new Result();
        }

        public class Request : CommandRequest
        {
            public override string CommandName { get; set; } = "preset";

            [Parameter(DefinitionType = typeof(MonitorArgumentDefinition))]
            public string Monitor { get; set; }

            /// <summary>
            /// Name selects the preset, not the command; CommandName holds the command.
            /// </summary>
            [Parameter(DefinitionType = typeof(PresetArgumentDefinition))]
            public string Name { get; set; }
        }

        public class Result : ICommandResult
        {
        }
    }
}
