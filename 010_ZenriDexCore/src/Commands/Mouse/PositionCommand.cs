/*
 * Moves the mouse cursor to a point inside a chosen area and reports where it was put. The area is
 * the whole desktop unless a monitor or a window is named. The Position text is parsed into a
 * relative point, resolved against that area and written to Cursor.Position.
 */
using System;
using System.Drawing;
using System.Threading.Tasks;
using System.Linq;
using System.Windows.Forms;
using ZenriDex.Core.Native;
using ZenriDex.Core.Native.Windows;
using ZenriDex.Core.Regions;

namespace ZenriDex.Core.Commands.Mouse
{
    [CommandImplementation("mouse:position")]
    internal class PositionCommand : CommandBase<PositionCommand.Request, PositionCommand.Result>
    {
        private readonly ISystemWindowManager _windowManager;

        public PositionCommand(ISystemWindowManager windowManager)
        {
            _windowManager = windowManager;
        }

        protected override Task<Result> Execute(Request request)
        {
            // Blank or whitespace names count as not given, so only non-blank values take part in
            // choosing between monitor and window.
            bool hasWindow = !string.IsNullOrWhiteSpace(request.Window);
            bool hasMonitor = !string.IsNullOrWhiteSpace(request.Monitor);
            if (hasMonitor && hasWindow)
            {
                throw new InvalidOperationException("Can not specify both monitor and window to this command.");
            }

            // The desktop bounds are the fallback when neither a monitor nor a window is named.
            var bounds = Monitor.DesktopBounds;
            // monitor specified?
            if (hasMonitor)
            {
                // First throws InvalidOperationException if no attached monitor contains the
                // cursor. The monitor under the cursor is handed to Find together with the
                // requested name.
                var currentMonitor = Monitor.AttachedMonitors.First(m => m.Bounds.Contains(Cursor.Position));
                bounds = (Monitor.AttachedMonitors.Find(request.Monitor, currentMonitor) ?? throw new ArgumentException("Could not find monitor matching " + request.Monitor)).Bounds;
            }
            // window specified?
            if (hasWindow)
            {
                var window = _windowManager.SearchWindow(request.Window);
                bounds = (window ?? throw new ArgumentException("Could not find window matching " + request.Window)).Position;
            }

            // An empty or unparsable Position falls back to 50% across and 50% down of the chosen
            // bounds.
            if (!RelativePoint.TryParse(request.Position, out var point))
            {
                point = new RelativePoint(50, RelativeUnit.Percent, 50, RelativeUnit.Percent);
            }
            var cursorPosition = point.ToPoint(bounds);

            Cursor.Position = cursorPosition;

            // Everything above runs synchronously, so the result is wrapped with Task.FromResult.
            return Task.FromResult(new Result
            {
                Position = cursorPosition
            });
        }

        public class Request : CommandRequest
        {
            public override string CommandName { get; set; } = "mouse:position";

            [Parameter]
            public string? Position { get; set; }

            [Parameter(DefinitionType = typeof(MonitorArgumentDefinition))]
            public string? Monitor { get; set; }

            [Parameter(DefinitionType = typeof(WindowArgumentDefinition))]
            public string? Window { get; set; }
        }

        public class Result : CommandResult
        {
            public Point Position { get; set; }
        }
    }
}
