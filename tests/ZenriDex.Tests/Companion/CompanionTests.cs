/*
 * Starts a core and a Companion with chosen handlers or hook controllers, drives them, then checks
 * the results. The results are Notepad's position, the setting lines the hook controllers write to
 * the file named by ZENRIDEX_DESKTOP, or the answers of recipe filters. Handler messages are built
 * like the hook's: the id that RegisterWindowMessage gives for a name, the window handle in WParam
 * and a source or flag in LParam. They are dispatched on a dedicated STA thread with a message
 * loop. The recipe tests call handlers directly, with a recorder in place of the recipe
 * controller.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using System.Windows.Forms;
using Caliburn.Micro;
using Xunit;
using ZenriDex.Companion;
using ZenriDex.Companion.Hook;
using ZenriDex.Companion.MessageHandlers;
using ZenriDex.Core.Communication.Messages;
using ZenriDex.Core.Native;
using ZenriDex.Core.Native.Windows;
using ZenriDex.Core.Native.Windows.Imports;
using ZenriDex.Core.Recipes;
using ZenriDex.Core.Regions;
using ZenriDex.Core.Settings;
using ZenriDex.Core.Settings.Triggers;
using ZenriDex.Tests.Native;

namespace ZenriDex.Tests.Companion
{
    /// <summary>
    /// The Companion's handlers and hook controllers, registered as its MainForm does, beside a
    /// core; the hook's messages go through the dispatcher as the hook's window passes them on.
    /// </summary>
    public class CompanionTests : HubTestBase
    {
        /// <summary>
        /// Where a fill places Notepad: the first monitor's left half, under the cursor at (100,
        /// 100); it is also the third area the snap setting lists in the hook test below.
        /// </summary>
        private static readonly Rectangle LeftHalf = new Rectangle(0, 0, 960, 1040);
        /// <summary>
        /// Notepad's own rectangle as x, y, width, height. The desktop line gives left 2000, top
        /// 100, right 2800, bottom 700, so the window is 800 by 600. The tests expect it whenever a
        /// message should leave the window alone or restore it.
        /// </summary>
        private static readonly Rectangle Unplaced = new Rectangle(2000, 100, 800, 600);

        /// <summary>
        /// Each read makes a new lookup of the window, so every assertion sees it through a fresh
        /// FromHandle call; 0x10020 is the handle that the desktop line and every posted message
        /// use.
        /// </summary>
        private static ISystemWindow Notepad => SystemWindowManager.Current.FromHandle((IntPtr)0x10020);

        /// <summary>
        /// The desktop file that the tests append lines to and that HookSetting reads.
        /// </summary>
        private static string Desktop => Environment.GetEnvironmentVariable("ZENRIDEX_DESKTOP");

        /// <summary>
        /// Posts a message of the hook's about Notepad.
        /// </summary>
        private delegate void Post(string message, MaximizeSource source = MaximizeSource.SystemCommand);

        /// <summary>
        /// Notepad on the second monitor, the cursor over the first monitor's left half.
        /// </summary>
        private async Task<Post> StartHandlers()
        {
            // The window line gives Notepad's handle, process, class, rectangle and title; the
            // foreground line names the same handle.
            NativeLayerTests.UseDesktop("window 0x10020 pid 1 class Notepad rect 2000 100 2800 700 title Untitled", "foreground 0x10020");
            // (100, 100) lies in the first monitor's left half, so a fill must pick LeftHalf.
            Cursor.Position = new System.Drawing.Point(100, 100);
            await StartCore();
            // Only these three handlers are registered, so they are all the dispatcher can route
            // to.
            var companion = await Start(ApplicationPart.CompanionX64, c => c
                .Singleton<IWindowMessageHandler, MaximizeWindowMessageHandler>()
                .Singleton<IWindowMessageHandler, RestoreWindowMessageHandler>()
                .Singleton<IWindowMessageHandler, DragWindowMessageHandler>()
                .Singleton<WindowMessageHandlerDispatcher>());
            // The dispatcher, and through it the handlers and any forms they make, is resolved on
            // the UI thread so that those forms belong to its message loop.
            var dispatcher = (WindowMessageHandlerDispatcher)UIThread.Value.Invoke((Func<object>)(() => companion.GetInstance<WindowMessageHandlerDispatcher>()));
            // Builds a message as the hook would: the id registered for the name (the same id for
            // the same name within a session), Notepad's handle as WParam and the source as
            // LParam. Invoke dispatches it synchronously, so a position can be asserted as soon as
            // the call returns.
            return (name, source) => UIThread.Value.Invoke((Action)(() =>
                dispatcher.Dispatch(System.Windows.Forms.Message.Create(IntPtr.Zero, NativeMethods.RegisterWindowMessage(name), (IntPtr)0x10020, (IntPtr)source))));
        }

        /// <summary>
        /// A thread with a message loop, like that of the Companion's hidden window, which makes
        /// the handlers (and their forms) and passes the hook's messages on to them.
        /// </summary>
        private static readonly Lazy<Control> UIThread = new Lazy<Control>(() =>
        {
            // Carries the control made on the new thread back to the Lazy's caller.
            var control = new TaskCompletionSource<Control>();
            var thread = new System.Threading.Thread(() =>
            {
                var created = new Control();
                // Creating the handle is what lets Control.Invoke run work on this thread later.
                created.CreateControl();
                control.SetResult(created);
                // Runs the message loop for the life of the process; the thread is a background
                // one, so it does not hold the test run open.
                Application.Run();
            }) { IsBackground = true };
            // Windows Forms controls need a single-threaded apartment.
            thread.SetApartmentState(System.Threading.ApartmentState.STA);
            thread.Start();
            // Blocks the first reader until the control exists; every later read gets the same
            // control.
            return control.Task.Result;
        });

        /// <summary>
        /// Returns the trimmed value of the first line "setting &lt;name&gt; &lt;value&gt;", or
        /// null if there is none. For "snap", name.Length + 9 = 13 skips "setting snap " and leaves
        /// "windows 0 range 10 ...". The file is read anew on each call, so WaitFor can poll it.
        /// </summary>
        private static string HookSetting(string name) =>
            File.ReadAllLines(Desktop).FirstOrDefault(l => l.StartsWith($"setting {name} "))?.Substring(name.Length + 9).Trim();

        [Fact]
        public async Task MaximizeFillsTheRegionUnderTheCursorAndASecondOneRestores()
        {
            var post = await StartHandlers();

            // A maximize whose source is UserAction leaves Notepad where it is; the default
            // source, SystemCommand, is the one that fills the region.
            post(WindowMessageNames.Maximize, MaximizeSource.UserAction);
            Assert.Equal(Unplaced, Notepad.Position);

            post(WindowMessageNames.Maximize);
            Assert.Equal(LeftHalf, Notepad.Position);

            // A second maximize of the filled window gives back its earlier rectangle.
            post(WindowMessageNames.Maximize);
            Assert.Equal(Unplaced, Notepad.Position);
        }

        [Fact]
        public async Task WindowRestoredByTheSystemIsMaximizedAgainByTheNextMaximize()
        {
            var post = await StartHandlers();
            post(WindowMessageNames.Maximize);

            // A restore from the system between the two maximizes must end the handlers' record of
            // the fill; otherwise the next maximize would restore instead of fill.
            post(WindowMessageNames.Restore);
            post(WindowMessageNames.Maximize);

            Assert.Equal(LeftHalf, Notepad.Position);
        }

        [Fact]
        public async Task DragWithAltHeldDropsTheWindowIntoTheRegionUnderTheCursor()
        {
            var post = await StartHandlers();
            // Without the key line, a drag ends with the window where it was.
            post(WindowMessageNames.Moving);
            post(WindowMessageNames.Moved);
            Assert.Equal(Unplaced, Notepad.Position);

            // Adds a key line to the desktop file; with it, the same drag must drop Notepad into
            // the region under the cursor.
            File.AppendAllLines(Desktop, new[] { "key 0xa4" });
            post(WindowMessageNames.Moving);
            post(WindowMessageNames.Moved);

            Assert.Equal(LeftHalf, Notepad.Position);
        }

        /// <summary>
        /// The core, then the Companion's hook controllers, which set the hook up at their start.
        /// </summary>
        private async Task<SimpleContainer> StartHookControllers(Action<Configuration> configure = null)
        {
            NativeLayerTests.UseDesktop();
            var core = await StartCore();
            // The configuration is changed before the Companion starts, so the controllers read it
            // when they set the hook up at their start.
            if (configure != null)
                await core.GetInstance<IConfigurationManager>().UpdateConfiguration(configure);
            // The two controllers are registered as initializers, so Start's InitializeAsync is
            // what makes them write their setting lines.
            await Start(ApplicationPart.CompanionX64, c => c
                .Singleton<IHookMethods, HookMethods>()
                .Singleton<IAsyncInitializerService, SnapController>()
                .Singleton<IAsyncInitializerService, HookDisabledAreasController>());
            return core;
        }

        [Fact]
        public async Task HookSnapsToScreensAndRegionsAndLeavesAMonitorOfOneRegionAlone()
        {
            var core = await StartHookControllers(c => c.Behavior.Snap.To = new[] { SnapTo.Screen, SnapTo.Region });
            // Areas are left,top,right,bottom: the two screens first, then each monitor's regions,
            // here two halves apiece. Disabled areas stay empty while every monitor has more than
            // one region.
            Assert.Equal("windows 0 range 10 areas 0,0,1920,1040 1920,0,3840,1080 0,0,960,1040 960,0,1920,1040 1920,0,2880,1080 2880,0,3840,1080", HookSetting("snap"));
            Assert.Equal("", HookSetting("disabled-areas"));

            // Gives each monitor a split configuration named "Whole"; going by the expected areas,
            // it yields one region that covers the monitor.
            foreach (var monitor in Monitor.AttachedMonitors)
                await core.GetInstance<IRegionService>().SetActiveRegionForMonitor(monitor, new SplitRegionConfiguration { Name = "Whole" });

            // Each controller hears the change of regions on its own.
            await WaitFor(() => HookSetting("disabled-areas") == "0,0,1920,1040 1920,0,3840,1080");
            // The regions listed after the screens now equal the screens themselves.
            await WaitFor(() => HookSetting("snap") == "windows 0 range 10 areas 0,0,1920,1040 1920,0,3840,1080 0,0,1920,1040 1920,0,3840,1080");
        }

        [Fact]
        public async Task HookSnapsToAMonitorThatIsAdded()
        {
            await StartHookControllers();

            // The rect is left, top, right, bottom, so the new monitor is the 1920-wide area to
            // the right of the other two.
            File.AppendAllLines(Desktop, new[] { "monitor rect 3840 0 5760 1080" });
            // DetectChanges is private and static; calling it by reflection makes Monitor take in
            // the added line during the test.
            typeof(Monitor).GetMethod("DetectChanges", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, null);

            // No SnapTo was configured, so only screens are listed, and the new monitor's area
            // follows the existing two.
            await WaitFor(() => HookSetting("snap") == "windows 1 range 10 areas 0,0,1920,1040 1920,0,3840,1080 3840,0,5760,1080");
        }

        [Fact]
        public async Task AFailedClearOfTheHookStillDisablesIt()
        {
            NativeLayerTests.UseDesktop();
            await StartCore();
            // HookWindow supplies the window for the hook's messages; only the controller and what
            // it depends on are registered.
            var companion = await Start(ApplicationPart.CompanionX64, c => c
                .Instance<IWindowMessageSource>(new HookWindow())
                .Singleton<IHookMethods, HookMethodsWithAFailingClear>()
                .Singleton<WindowMessageHandlerDispatcher>()
                .Singleton<IHookController, HookController>());
            var hook = companion.GetInstance<IHookController>();
            // Enabling first, so that disabling goes through ClearHook, which throws here.
            hook.Enabled = true;

            hook.Enabled = false;

            // Enabled must read false even though ClearHook threw.
            Assert.False(hook.Enabled);
        }

        /// <summary>
        /// The native library's methods, but its clear fails, as HookMethods reports a failure.
        /// </summary>
        private class HookMethodsWithAFailingClear : HookMethods, IHookMethods
        {
            /// <summary>
            /// The new keyword hides HookMethods.ClearHook, and because the class lists
            /// IHookMethods again, calls through the interface map to this method. The unchecked
            /// cast turns the hex value above int.MaxValue into a negative int, which
            /// ThrowExceptionForHR treats as a failure and throws for.
            /// </summary>
            public new void ClearHook() => Marshal.ThrowExceptionForHR(unchecked((int)0x80004005));
        }

        /// <summary>
        /// A window for the hook's messages, with the Companion's handle in the desktop's sample.
        /// </summary>
        private class HookWindow : IWindowMessageSource
        {
            public event EventHandler<System.Windows.Forms.Message> WindowMessage;
            public IntPtr WindowHandle => (IntPtr)0x3a00007;
            /// <summary>
            /// Runs each action at once on the caller's thread, so the controller's UI work happens
            /// inside the test's own call.
            /// </summary>
            public void RunOnUIThread(Action action) => action();
            public T RunOnUIThread<T>(Func<T> action) => action();
        }

        /// <summary>
        /// Runs each recipe filter on one trigger whose window pattern is Notepad and keeps its answers.
        /// </summary>
        private class Recipes : IRecipeController
        {
            /// <summary>
            /// One entry per recipe run, in call order; a handler that runs no recipes leaves the
            /// list unchanged.
            /// </summary>
            public readonly List<bool> Matched = new List<bool>();

            /// <summary>
            /// Answers true for every trigger type.
            /// </summary>
            public bool HasTrigger<T>() where T : TriggerConfiguration => true;

            /// <summary>
            /// Runs with a filter that accepts every trigger.
            /// </summary>
            public Task<int> Execute<T>() where T : TriggerConfiguration => ExecuteWithFilter((T _) => true);

            public Task<int> ExecuteWithFilter<T>(Func<T, bool> filter) where T : TriggerConfiguration
            {
                // Activator needs T to have a public parameterless constructor, and the as cast
                // requires T to derive from WindowTriggerConfigurationBase for Window to be set.
                var trigger = Activator.CreateInstance<T>();
                (trigger as WindowTriggerConfigurationBase).Window = "Notepad";
                // Records the filter's answer for this fresh Notepad trigger; no recipe actually
                // runs, and 0 is returned.
                Matched.Add(filter(trigger));
                return Task.FromResult(0);
            }
        }

        /// <summary>
        /// Single() requires the handler to listen to exactly one message; WParam is Notepad's
        /// handle and LParam is 1.
        /// </summary>
        private static void Act(IWindowMessageHandler handler) =>
            handler.Act(System.Windows.Forms.Message.Create(IntPtr.Zero, handler.WindowMessages.Single(), (IntPtr)0x10020, (IntPtr)1));

        [Fact]
        public void ASecondActivationOfAWindowWithinHalfASecondRunsNoRecipes()
        {
            NativeLayerTests.UseDesktop("window 0x10020 pid 1 class Notepad rect 100 100 900 700 title Untitled");
            var recipes = new Recipes();
            var handler = new WindowActivatedWindowMessageHandler(SystemWindowManager.Current, recipes);

            // Both calls come well within half a second of each other, so the second one should
            // reach no filter.
            Act(handler);
            Act(handler);

            // A single true answer means only the first activation reached the recipes, and the
            // pattern matched Notepad.
            Assert.Equal(new[] { true }, recipes.Matched);
        }

        [Fact]
        public void AMaximizeOfAWindowThatIsGoneMatchesNoWindowPattern()
        {
            NativeLayerTests.UseDesktop();
            var recipes = new Recipes();

            // The desktop has no window 0x10020, so the filter must answer false rather than
            // throw.
            Act(new SystemMaximizeWindowMessageHandler(SystemWindowManager.Current, recipes));

            Assert.Equal(new[] { false }, recipes.Matched);
        }
    }
}
