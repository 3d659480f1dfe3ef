/*
 * Defines only the request and result shapes for regions:select. A Monitor parameter goes in;
 * whether a preset was applied, plus the monitor and preset names, comes out.
 */
using ZenriDex.Core.Regions;

namespace ZenriDex.Core.Commands.Regions
{
    public class SelectCommand
    {
        public class Request : CommandRequest
        {
            public override string CommandName { get; set; } = "regions:select";

            [Parameter(DefinitionType = typeof(MonitorArgumentDefinition))]
            public string Monitor { get; set; }
        }

        public class Result : CommandResult
        {
            public bool PresetApplied { get; set; }

            public string Monitor { get; set; }
            public string Preset { get; set; }
        }
    }
}
