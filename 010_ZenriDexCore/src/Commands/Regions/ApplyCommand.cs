/*
 * Applies a named region preset to one or more monitors. The preset is looked up by Name first, so
 * an unknown name fails before any monitor changes. The preset then goes through IRegionService,
 * one monitor after another, to the monitors that match the Monitor filter or else to the monitor
 * holding the foreground window. A separate summarizer builds the command's display text from the
 * configured name.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Threading.Tasks;
using ZenriDex.Core.Native;
using ZenriDex.Core.Native.Windows;
using ZenriDex.Core.Regions;
using ZenriDex.Core.Settings;

namespace ZenriDex.Core.Commands.Regions
{
    [CommandImplementation("regions:apply")]
    internal class ApplyCommand : CommandBase<ApplyCommand.Request, ApplyCommand.Result>
    {
        private readonly IPresetManager _presetManager;
        private readonly IRegionService _regionService;
        private readonly ISystemWindowManager _windowManager;

        public ApplyCommand(IPresetManager presetManager, IRegionService regionService, ISystemWindowManager windowManager)
        {
            _presetManager = presetManager;
            _regionService = regionService;
            _windowManager = windowManager;
        }

        protected override async Task<Result> Execute(Request request)
        {
            var preset = _presetManager.Get(request.Name);
            // A missing or unknown Name throws ArgumentException tagged with the Name parameter.
            if (preset == null)
            {
                throw new ArgumentException($"Could not find preset '{request.Name}'.", nameof(Request.Name));
            }

            IEnumerable<Native.Monitor> monitors;
            // Without a monitor filter, only the monitor of the current foreground window is
            // changed.
            if (!string.IsNullOrWhiteSpace(request.Monitor))
            {
                monitors = Monitor.AttachedMonitors.Filter(request.Monitor);
            }
            else
            {
                monitors = new[] { Monitor.FromWindow(_windowManager.ForegroundWindow) };
            }

            // Each monitor's region is set and awaited before the next one starts. A filter that
            // matches no monitor changes nothing, and a Result is still returned.
            foreach (var monitor in monitors)
            {
                await _regionService.SetActiveRegionForMonitor(monitor, preset);
            }
            return new Result();
        }

        public class Request : CommandRequest
        {
            public override string CommandName { get; set; } = "regions:apply";

            [Parameter(DefinitionType = typeof(MonitorArgumentDefinition))]
            public string? Monitor { get; set; }

            [Parameter(DefinitionType = typeof(PresetArgumentDefinition))]
            public string? Name { get; set; }
        }

        public class Result : CommandResult
        {
        }
    }

    internal class ApplyCommandSummarizer : ICommandSummarizer
    {
        public string Summarize(LocalizedCommandDefinition definition, IngredientConfiguration configuration)
        {
            // The lookup uses the lowercase key "name". For example, DisplayName "Apply" with name
            // "Grid" gives "Apply (Grid)"; without that key, only the display name is shown.
            if (configuration.Parameters.ContainsKey("name"))
            {
                return $"{definition.DisplayName} ({configuration.Parameters["name"]})";
            }
            return definition.DisplayName;
        }
    }
}
