/*
 * Moves keyboard focus from a source window to another desktop window, chosen by the requested
 * direction. The source is the foreground window or the result of a window search. Candidates are
 * visible desktop windows, other than the source, whose styles include a border. Left, Right, Up
 * and Down pick the nearest on-screen candidate in that direction. In and Out work through the
 * windows that overlap the source on the same monitor. Any other direction refocuses the source
 * itself. Every change of focus goes through the window manager's ForegroundWindow setter.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Threading.Tasks;
using MahApps.Metro.IconPacks;
using ZenriDex.Core.Keyboard;
using ZenriDex.Core.Native;
using ZenriDex.Core.Native.Windows;
using ZenriDex.Core.Native.Windows.Imports;
using ZenriDex.Core.Regions;
using Serilog;

namespace ZenriDex.Core.Commands
{
    [Command("focus", PackIconModernKind.ArrowLargeUp)]
    class FocusCommand : ICommand<FocusCommand.Request, FocusCommand.Result>
    {
        private readonly ISystemWindowManager _windowManager;
        private readonly ILogger _logger;

        public FocusCommand(ISystemWindowManager windowManager, ILogger logger)
        {
            _windowManager = windowManager;
            _logger = logger;
        }

        public bool CanExecute(Communication.Messages.ApplicationPart part, Request request)
        {
            return part == Communication.Messages.ApplicationPart.Core;
        }

        public Task<Result> Execute(Request request)
        {
            var window = string.IsNullOrWhiteSpace(request.Window) ? 
                _windowManager.ForegroundWindow :
                _windowManager.SearchWindow(request.Window);

            if (window == null)
            {
                throw new ArgumentException($"Could not find window matching {request.Window}");
            }

            // The handle is logged as eight hex digits, so a handle of 0x1A2B appears as 00001A2B.
            _logger.Debug("Focus command using window {WindowHandle}: {WindowTitle} from query {Query}. Searching for windows in {Direction}", window.Handle.ToString("X8"), window.Title, request.Window, request.Direction);
            Rectangle position = window.Position;
            Point center = position.GetCenter();
            // This is the source's monitor; In and Out use it to keep overlapping candidates on
            // the same screen.
            var monitor = Monitor.FromWindow(window);

            // The Where chain is deferred, so each case below enumerates DesktopWindows again at
            // the point where it reads the query.
            var candidates = _windowManager.DesktopWindows
                .Where(w => w.Visible)
                .Where(w => w.Handle != window.Handle)
                .Where(w => w.Styles.HasFlag(WindowStyles.Border));

            switch (request.Direction)
            {
                case Direction3D.Left:
                case Direction3D.Right:
                case Direction3D.Up:
                case Direction3D.Down:
                    // The cast converts by underlying value, so these four members must share
                    // their values with Direction. Candidates that would completely cover other
                    // windows on gaining focus are dropped, and the one whose center lies closest
                    // to the source's center wins.
                    var focusThis = candidates
                        .InDirection(position, (Direction)request.Direction)
                        .Where(w => w.IsVisibleOnScreen())
                        .Where(w => !w.WillCompletelyCoverOtherWindowsIfGainsFocus())
                        .OrderBy(w => w.Position.GetCenter().Distance(center))
                        .FirstOrDefault();
                    // If no candidate lies in that direction, focus stays where it was.
                    if (focusThis != null)
                    {
                        _windowManager.ForegroundWindow = focusThis;
                    }
                    break;
                case Direction3D.In:
                    var overlapping = candidates
                        .Where(w => w.Position.IntersectsWith(position))
                        .Where(w => Monitor.FromWindow(w).Equals(monitor));
                    // Both ends are null when no candidate overlaps the window; focus then stays.
                    var top = overlapping.FirstOrDefault();
                    var bottom = overlapping.LastOrDefault();
                    if (top == null)
                    {
                        break;
                    }
                    // The first overlapping candidate, in DesktopWindows order, gets focus. The
                    // source is then passed the last overlapping window as its insert-after
                    // target, with flags that keep it from being activated, moved or resized, so
                    // only its z-order position changes.
                    _windowManager.ForegroundWindow = top;
                    window.SetPosition(
                        Rectangle.Empty, 
                        ShowWindowPosition.NoActivate|ShowWindowPosition.NoMove|ShowWindowPosition.NoSize, 
                        bottom);
                    break;
                case Direction3D.Out:
                    var overlappingWindows = candidates
                        .Where(w => w.Position.IntersectsWith(position))
                        .Where(w => Monitor.FromWindow(w).Equals(monitor));
                    // Out focuses the last overlapping candidate; if none overlaps, it keeps the
                    // source focused.
                    _windowManager.ForegroundWindow = overlappingWindows.LastOrDefault() ?? window;
                    break;
                // Any value not listed above just brings the source to the foreground.
                default:
                    _windowManager.ForegroundWindow = window;
                    break;
            }

            return Task.FromResult(new Result());
        }

        public class Request : CommandRequest
        {
            public override string CommandName { get; set; } = "focus";

            [Parameter(DefinitionType = typeof(WindowArgumentDefinition))]
            public string Window { get; set; }
            
            [Parameter]
            public Direction3D Direction { get; set; }
        }

        public class Result : ICommandResult
        {
        }
    }
}
