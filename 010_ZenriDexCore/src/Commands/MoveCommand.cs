/*
 * Moves a window into a screen region, optionally after sending it to another virtual desktop. It
 * first finds the window and the monitor. For a positive VirtualDesktop number it moves the window
 * to that desktop and switches to it. When each desktop has its own regions, it then waits for the
 * region service to report new regions. The starting rectangle is either a region found from a
 * relative point on the monitor or the window's own position. With no direction, the window snaps
 * to the region that holds that rectangle's center; otherwise it moves to the nearest region in
 * the given direction.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Threading.Tasks;
using MahApps.Metro.IconPacks;
using ZenriDex.Core.Keyboard;
using ZenriDex.Core.Native;
using ZenriDex.Core.Native.Windows;
using ZenriDex.Core.Regions;
using WindowsDesktop;

namespace ZenriDex.Core.Commands
{
    [Command(Name, PackIconModernKind.MoveResizeArrowHorizontal)]
    class MoveCommand : ICommand<MoveCommand.Request, MoveCommand.Result>
    {
        public const string Name = "move";

        private readonly IRegionService _regionService;
        private readonly ISystemWindowManager _windowManager;

        public MoveCommand(IRegionService regionService, ISystemWindowManager windowManager)
        {
            _regionService = regionService;
            _windowManager = windowManager;
        }

        public bool CanExecute(Communication.Messages.ApplicationPart part, Request request)
        {
            return part == Communication.Messages.ApplicationPart.Core;
        }

        public async Task<Result> Execute(Request request)
        {
            var window = string.IsNullOrWhiteSpace(request.Window) ? 
                _windowManager.ForegroundWindow :
                _windowManager.SearchWindow(request.Window);

            if (window == null)
            {
                throw new ArgumentException($"Could not find window matching {request.Window}");
            }

            var monitor = string.IsNullOrWhiteSpace(request.Monitor)
                ? Monitor.FromWindow(window)
                : Monitor.AttachedMonitors.Find(request.Monitor);

            if (monitor == null)
            {
                throw new ArgumentException($"Could not find monitor matching {request.Monitor}");
            }

            // A VirtualDesktop of 0, the default, skips desktop handling entirely. Desktop numbers
            // are one-based.
            if (VirtualDesktop.IsSupported && request.VirtualDesktop > 0)
            {
                var desktops = VirtualDesktop.GetDesktops().ToList();
                // With 3 desktops, a request for 4 throws, while a request for 3 selects index 2.
                if (desktops.Count < request.VirtualDesktop)
                {
                    throw new ArgumentOutOfRangeException(
                        nameof(request.VirtualDesktop), 
                        $"Could not find virtual desktop #{request.VirtualDesktop}. There are only {desktops.Count} virtual desktops.");
                }
                
                var desktop = desktops[request.VirtualDesktop-1];
                
                VirtualDesktopHelper.MoveToDesktop(window.Handle, desktop);
                desktop.Switch();

                if (_regionService.VirtualDesktopsHaveSeparateRegions)
                {
                    // This awaits the next RegionsChanged event through Once and resumes on the
                    // captured context, so the region list read below comes after the desktop
                    // switch.
                    await EventHelper.Once<EventArgs>(h => _regionService.RegionsChanged += h, h => _regionService.RegionsChanged -= h).ConfigureAwait(true);
                }
            }
            else if (request.VirtualDesktop > 0)
            {
                throw new ArgumentException("Virtual desktops are only supported on Windows 10.");
            }

            Rectangle selectedRegion;
            if (RelativePoint.TryParse(request.Region, out var relativePoint))
            {
                var actualPoint = relativePoint.ToPoint(monitor.WorkingArea);
                // If no region contains the point, selectedRegion is Rectangle.Empty, which is the
                // default value of a Rectangle.
                selectedRegion = _regionService.Regions.FirstOrDefault(r => r.ContainsInclusive(actualPoint));
            }
            else if (string.IsNullOrWhiteSpace(request.Region))
            {
                selectedRegion = window.Position;
            }
            else
            {
                throw new ArgumentException($"Could not parse region query '{request.Region}'");
            }

            var center = selectedRegion.GetCenter();
            // Contains excludes the right and bottom edges, so a center lying on a shared edge
            // belongs to the region to its right or below.
            var initialRegion = _regionService.Regions.FirstOrDefault(r => r.Contains(center));
            // With Direction.None, a window that does not exactly fill the region under the center
            // is fitted to that region and the command ends. A window that already fills it falls
            // through to the directional search.
            if (initialRegion != Rectangle.Empty && initialRegion != window.Position && request.Direction == Direction.None)
            {
                window.ZenriDex().MoveToRectangle(initialRegion, true);
                return new Result();
            }

            // Regions are ranked by the distance from their centers to the starting center,
            // nearest first.
            var targets = _regionService.Regions.InDirection(center, request.Direction)
                .OrderBy(r => r.GetCenter().Distance(center));
            if (targets.Any())
            {
                var target = targets.First();
                // ToList snapshots the windows that exactly occupy the target before the move, so
                // a window arriving there through this move is not included.
                var affectedWindows = _windowManager.DesktopWindows
                    .Where(w => w.Position == target)
                    .ToList();
                window.ZenriDex().MoveToRectangle(target, true);
                if (request.Swap && initialRegion != Rectangle.Empty)
                {
                    // With Swap, those windows go to the region the moved window came from, if
                    // its center lay in one.
                    foreach (var affectedWindow in affectedWindows)
                    {
                        affectedWindow.ZenriDex().MoveToRectangle(initialRegion, true);
                    }
                }
            }

            return new Result();
        }

        public class Request : CommandRequest
        {
            public override string CommandName { get; set; } = Name;

            [Parameter(DefinitionType = typeof(WindowArgumentDefinition))]
            public string Window { get; set; }
            
            [Parameter]
            [System.ComponentModel.DataAnnotations.Range(1, 100)]
            public int VirtualDesktop { get; set; }

            [Parameter]
            public string Region { get; set; }

            [Parameter(DefinitionType = typeof(MonitorArgumentDefinition))]
            public string Monitor { get; set; }
            
            [Parameter]
            public Direction Direction { get; set; }
            [Parameter]
            public bool Swap { get; set; }
        }

        public class Result : ICommandResult
        {
        }
    }
}
