/*
 * Drives the native layer from a desktop description file. UseDesktop writes two monitor lines
 * plus the caller's lines to a per-process temp file, points ZENRIDEX_DESKTOP at it, and clears
 * Monitor's private cached list by reflection so the next read parses the new file. The tests then
 * read monitors, list, focus and search windows, and append key lines to the same file to make
 * KeyboardHook raise KeyDown. UseDesktop is internal so that other test classes reuse it.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using Xunit;
using ZenriDex.Core;
using ZenriDex.Core.Keyboard;
using ZenriDex.Core.Native;
using ZenriDex.Core.Native.Windows;

namespace ZenriDex.Tests.Native
{
    /// <summary>
    /// Runs the native layer on the desktop stand-in (stubs/desktop), on a desktop file each test
    /// writes. Tests that use the desktop join this collection, as the file is process-wide.
    /// </summary>
    [Collection("Desktop")]
    public class NativeLayerTests
    {
        /// <summary>
        /// The process id names the temp file and is written as each window's pid, which lets a
        /// window match this process's name.
        /// </summary>
        private static readonly int Pid = Process.GetCurrentProcess().Id;

        /// <summary>
        /// Two monitors and the given lines; Monitor's cached list is dropped, as a change of
        /// display settings would.
        /// </summary>
        internal static void UseDesktop(params string[] lines)
        {
            var path = Path.Combine(Path.GetTempPath(), $"zenridex-desktop-{Pid}");
            File.WriteAllLines(path, new[]
            {
                "monitor rect 0 0 1920 1080 work 0 0 1920 1040 primary 1",
                "monitor rect 1920 0 3840 1080 dpi 144 name Dell U2720Q"
            }.Concat(lines));
            Environment.SetEnvironmentVariable("ZENRIDEX_DESKTOP", path);
            // Without resetting this static cache, Monitor would keep the monitors read from an
            // earlier test's file.
            typeof(Monitor).GetField("attachedMonitors", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        }

        private static void UseTwoWindows() => UseDesktop(
            $"window 0x10024 pid {Pid} class Chrome_WidgetWin_1 rect 200 150 1200 900 title New Tab",
            $"window 0x10020 pid {Pid} class Notepad rect 100 100 900 700 title Untitled - Notepad",
            "foreground 0x10024");

        [Fact]
        public void MonitorsAndTheirWorkingAreasAreRead()
        {
            UseDesktop();
            var monitors = Monitor.AttachedMonitors.ToList();

            Assert.Equal(new[] { 1, 2 }, monitors.Select(m => m.Number));
            Assert.True(monitors[0].IsPrimary);
            Assert.Equal(new Rectangle(0, 0, 1920, 1040), monitors[0].WorkingArea);
            // Rectangle takes a width and a height, so the line's right of 3840 and bottom of 1080
            // become width 1920 starting at x 1920, and height 1080.
            Assert.Equal(new Rectangle(1920, 0, 1920, 1080), monitors[1].Bounds);
            Assert.Equal(144u, monitors[1].HorizontalDpi);
            Assert.Same(monitors[1], Monitor.AttachedMonitors.Find("dell u2720q"));
            // Desktop bounds are the union of both monitors: x from 0 to 3840 and y from 0 to
            // 1080.
            Assert.Equal(new Rectangle(0, 0, 3840, 1080), Monitor.DesktopBounds);

            UseDesktop("monitor rect 0 -1080 1920 0");
            // A third monitor above the primary stretches the union upward: y runs from -1080 to
            // 1080, which gives a height of 2160.
            Assert.Equal(new Rectangle(0, -1080, 3840, 2160), Monitor.DesktopBounds);
        }

        [Fact]
        public void WindowsAreListedFrontToBackAndFocusBringsOneForward()
        {
            UseTwoWindows();
            var manager = SystemWindowManager.Current;

            // The list runs front to back, so the foreground window comes first.
            Assert.Equal(new[] { "New Tab", "Untitled - Notepad" }, manager.Windows.Select(w => w.Title));
            Assert.Equal("Chrome_WidgetWin_1", manager.ForegroundWindow.WindowClass);
            Assert.True(manager.FromHandle(new IntPtr(0x10020)).IsVisibleOnScreen());

            manager.ForegroundWindow = manager.FromHandle(new IntPtr(0x10020));

            // Setting ForegroundWindow reorders the list, and the newly focused window moves to
            // the front.
            Assert.Equal("Untitled - Notepad", manager.Windows.First().Title);
            Assert.Equal(new IntPtr(0x10020), manager.ForegroundWindow.Handle);
            // A handle that is not in the file gives null rather than a window.
            Assert.Null(manager.FromHandle(new IntPtr(0x999)));
        }

        [Fact]
        public void WindowsAreSearchedByTitleClassAndProcess()
        {
            UseTwoWindows();
            var manager = SystemWindowManager.Current;
            var notepad = manager.FromHandle(new IntPtr(0x10020));

            // Matching ignores case and accepts the full title, the class or the owning process
            // name, but the four checks show that part of a title does not match.
            Assert.True(notepad.Matches("untitled - NOTEPAD"));
            Assert.True(notepad.Matches("Notepad"));
            Assert.True(notepad.Matches(Process.GetCurrentProcess().ProcessName));
            Assert.False(notepad.Matches("Untitled"));
            // A search parsed from null still matches this window.
            Assert.True(SystemWindowSearch.Parse(null).Matches(notepad));
            // "chrome*" matches the first window's class by prefix, ignoring case.
            Assert.Equal(new IntPtr(0x10024), manager.SearchWindow("chrome*").Handle);
            // "$current" resolves to the foreground window.
            Assert.Equal(new IntPtr(0x10024), manager.SearchWindow("$current").Handle);
            Assert.Null(manager.SearchWindow("Calculator"));
        }

        [Fact]
        public async Task KeyboardHookHearsKeysPressedOnTheDesktop()
        {
            UseDesktop();
            var heard = new TaskCompletionSource<string>();
            KeyboardHook.ExtendedKeyEventHandler handler = (sender, e) => heard.TrySetResult(e.ToString());
            KeyboardHook.KeyDown += handler;
            try
            {
                // The appended lines are read as keyboard input, and the handler receives them as
                // the text "Control+A".
                File.AppendAllLines(Environment.GetEnvironmentVariable("ZENRIDEX_DESKTOP"),
                    new[] { "key 0xa2", "key 0x41", "event 1 down 0x41" });

                // WhenAny with a 5000 ms delay bounds the wait. If the delay finishes first, the
                // Same assertion fails instead of the test hanging.
                Assert.Same(heard.Task, await Task.WhenAny(heard.Task, Task.Delay(5000)));
                Assert.Equal("Control+A", heard.Task.Result);
            }
            finally
            {
                // KeyDown is static, so the handler is removed to keep it from firing in later
                // tests.
                KeyboardHook.KeyDown -= handler;
            }
        }
    }
}
