/*
 * Runs recipes end to end with a core and a user-interface process on one hub and a desktop file
 * that holds a single window. Recipes are started over the bus, by a hotkey written to that file,
 * or by network adapters changing state. PressWindowsLeft appends key lines and reports the
 * Handled flag its own handler sees. Other tests edit the configuration through
 * IConfigurationManager, then check the hotkey manager, the published HotkeyStateMessage and the
 * trigger registry.
 */
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net.NetworkInformation;
using System.Reflection;
using System.Threading.Tasks;
using Caliburn.Micro;
using Xunit;
using ZenriDex.Core;
using ZenriDex.Core.Communication;
using ZenriDex.Core.Communication.Messages;
using ZenriDex.Core.Keyboard;
using ZenriDex.Core.Native.Windows;
using ZenriDex.Core.Recipes;
using ZenriDex.Core.Recipes.Triggers;
using ZenriDex.Core.Settings;
using ZenriDex.Core.Settings.Triggers;
using ZenriDex.Tests.Native;

namespace ZenriDex.Tests.Recipes
{
    public class RecipesTests : HubTestBase
    {
        /// <summary>
        /// The left half of the first monitor's working area: 1920 wide by 1040 high, halved to 960
        /// wide.
        /// </summary>
        private static readonly Rectangle LeftHalf = new Rectangle(0, 0, 960, 1040);

        /// <summary>
        /// This is a property, so each read asks the window manager again.
        /// </summary>
        private static ISystemWindow Notepad => SystemWindowManager.Current.FromHandle((IntPtr)0x10020);

        private static void UseNotepad() =>
            NativeLayerTests.UseDesktop("window 0x10020 pid 1 class Notepad rect 100 100 900 700 title Untitled", "foreground 0x10020");

        /// <summary>
        /// Presses Windows+Left on the desktop stand-in's keyboard and answers whether the hook
        /// swallowed it, as seen by a hook handler set after the core's.
        /// </summary>
        private static async Task<bool> PressWindowsLeft()
        {
            var heard = new TaskCompletionSource<bool>();
            KeyboardHook.ExtendedKeyEventHandler handler = (sender, e) => heard.TrySetResult(e.Handled);
            KeyboardHook.KeyDown += handler;
            try
            {
                File.AppendAllLines(Environment.GetEnvironmentVariable("ZENRIDEX_DESKTOP"),
                    new[] { "key 0x5b", "key 0x25", $"event {DateTime.UtcNow.Ticks} down 0x25" });
                await Bounded(heard.Task);
                return heard.Task.Result;
            }
            finally
            {
                KeyboardHook.KeyDown -= handler;
            }
        }

        [Fact]
        public async Task RecipeRunOverTheBusMovesTheWindowAndIsAnswered()
        {
            UseNotepad();
            await StartCore();
            var ui = (await Start(ApplicationPart.UserInterface)).GetInstance<IMessageBus>();

            async Task<RecipeExecutedResponse> Run(string name)
            {
                // PublishWait starts the wait before Bounded awaits it, and the answer is read
                // from Result once the task has completed.
                var answer = ui.PublishWait<RecipeExecutedResponse>(new ExecuteRecipeMessage(name, "keyboard:hotkey"));
                await Bounded(answer);
                return answer.Result;
            }

            var response = await Run("Move left");
            Assert.True(response.Success);
            // Move left runs one command and leaves the window at LeftHalf.
            Assert.Equal(1, response.CommandsExecuted);
            Assert.Equal(LeftHalf, Notepad.Position);

            // An unknown recipe name still gets an answer, with Success set to false.
            Assert.False((await Run("No such recipe")).Success);
        }

        [Fact]
        public async Task HotkeyRunsItsRecipeAndIsSwallowed()
        {
            UseNotepad();
            await StartCore();
            var ui = (await Start(ApplicationPart.UserInterface)).GetInstance<IMessageBus>();
            var pressed = new TaskCompletionSource<HotkeyPressedMessage>();
            // The handler is subscribed before the press so the HotkeyPressedMessage is not
            // missed.
            ui.MessageReceived += (sender, message) => { if (message is HotkeyPressedMessage hotkey) pressed.TrySetResult(hotkey); };

            // True means the hook swallowed the press.
            Assert.True(await PressWindowsLeft());

            // The window moves without the test being told when, so its position is polled.
            await WaitFor(() => Notepad.Position == LeftHalf);
            await Bounded(pressed.Task);
            Assert.Equal("Move left", pressed.Task.Result.RecipeName);
        }

        [Fact]
        public async Task HotkeysDisabledOverTheBusRunNoRecipeUntilEnabled()
        {
            UseNotepad();
            await StartCore();
            var ui = (await Start(ApplicationPart.UserInterface)).GetInstance<IMessageBus>();

            // The fixed delays give the core time to act on each bus message. There is no event to
            // wait for here, because nothing should change.
            ui.Publish(new DisableHotkeysMessage());
            await Task.Delay(500);
            await PressWindowsLeft();
            await Task.Delay(500);
            // The window is still at the file's rect, 100,100 with a size of 800 by 600.
            Assert.Equal(new Rectangle(100, 100, 800, 600), Notepad.Position);

            ui.Publish(new EnableHotkeyMessage());
            await Task.Delay(500);
            await PressWindowsLeft();
            await WaitFor(() => Notepad.Position == LeftHalf);
        }

        [Fact]
        public async Task DisabledRecipeDoesNotRunAndItsHotkeyIsLetThrough()
        {
            UseNotepad();
            var core = await StartCore();
            var configuration = core.GetInstance<IConfigurationManager>();

            // The built-in recipe is disabled by its id. Waiting until the combination is no
            // longer InUse shows that its hotkey was released.
            await configuration.UpdateConfiguration(c => c.Recipes.Single(r => r.Id == "__builtin.move.left").Enabled = false);
            await WaitFor(() => core.GetInstance<IHotkeyManager>().IsCombinationAvailable(KeyboardCombination.Parse("Windows+Left")) != HotkeyAvailability.InUse);

            // False means the press was passed on, since no recipe holds the combination.
            Assert.False(await PressWindowsLeft());
            await Task.Delay(500);
            Assert.Equal(new Rectangle(100, 100, 800, 600), Notepad.Position);
        }

        [Fact]
        public async Task RecipesSharingAHotkeyAreReportedAndNotRegistered()
        {
            var core = await StartCore();
            var ui = (await Start(ApplicationPart.UserInterface)).GetInstance<IMessageBus>();
            var configuration = core.GetInstance<IConfigurationManager>();

            // Giving move.right the same hotkey as move.left makes two recipes claim one
            // combination.
            await configuration.UpdateConfiguration(c =>
                ((HotkeyTriggerConfiguration)c.Recipes.Single(r => r.Id == "__builtin.move.right").Triggers.Single()).Hotkey = "Windows+Left");

            // The null-conditional covers the time before the state message arrives. The wait ends
            // once both clashing recipes are listed.
            await WaitFor(() => ui.GetStateMessage<HotkeyStateMessage>(HotkeyStateMessage.KeyName)?.DisabledRecipes.Count() == 2);
            Assert.Equal(new[] { "Move left", "Move right" }, ui.GetStateMessage<HotkeyStateMessage>(HotkeyStateMessage.KeyName).DisabledRecipes);
            // The contested combination is left Overridable rather than InUse, while another
            // built-in hotkey stays InUse.
            Assert.Equal(HotkeyAvailability.Overridable, core.GetInstance<IHotkeyManager>().IsCombinationAvailable(KeyboardCombination.Parse("Windows+Left")));
            Assert.Equal(HotkeyAvailability.InUse, core.GetInstance<IHotkeyManager>().IsCombinationAvailable(KeyboardCombination.Parse("Windows+Up")));
        }

        [Fact]
        public async Task TriggerRegistryOfASatelliteHoldsEveryTriggerWithItsTexts()
        {
            var registry = (await Start(ApplicationPart.UserInterface)).GetInstance<ITriggerRegistry>();

            // Only a user-interface process is started, yet its registry holds 20 definitions, and
            // every one has a display name and a description.
            Assert.Equal(20, registry.Definitions.Count);
            Assert.Contains(registry.Definitions, d => d.NormalizedName == "window:opened" && d.DisplayName == "Window opened");
            Assert.All(registry.Definitions, d => Assert.False(string.IsNullOrEmpty(d.DisplayName) || string.IsNullOrEmpty(d.Description)));
        }

        private static void Ip(string arguments)
        {
            // Runs the ip tool and fails the test on any nonzero exit code.
            using (var ip = Process.Start(new ProcessStartInfo("ip", arguments) { UseShellExecute = false }))
            {
                ip.WaitForExit();
                Assert.Equal(0, ip.ExitCode);
            }
        }

        /// <summary>
        /// Polls until an adapter with exactly this name reports the given status.
        /// </summary>
        private static Task AdapterIs(string name, OperationalStatus status) =>
            WaitFor(() => NetworkInterface.GetAllNetworkInterfaces().Any(adapter => adapter.Name == name && adapter.OperationalStatus == status));

        private static RecipeConfiguration NetworkRecipe(string name, NetworkTriggerConfigurationBase trigger, string adapter)
        {
            // The adapter name limits which adapter fires the trigger. The "Any up" recipe passes
            // an empty name and runs for zdup0.
            trigger.Adapter = adapter;
            return new RecipeConfiguration { Id = name, Name = name, Triggers = { trigger } };
        }

        [Fact]
        public async Task NetworkTriggersRunForTheAdapterThatCameUpOrWentDownAndOnlyThoseThatNameIt()
        {
            // Virtual adapters on this machine: zdup0 comes up, zddown0 goes down (and its peer with it).
            Ip("link add zdup0 type veth peer name zdup1");
            Ip("link add zddown0 type veth peer name zddown1");
            try
            {
                // zddown0 is brought up before the core starts, so going down is the only change
                // the core sees for it.
                Ip("link set zddown0 up");
                Ip("link set zddown1 up");
                await AdapterIs("zddown0", OperationalStatus.Up);
                var core = await StartCore();
                var ui = (await Start(ApplicationPart.UserInterface)).GetInstance<IMessageBus>();
                var run = new ConcurrentQueue<string>();
                // Collects the name of each recipe the core asks to run.
                ui.MessageReceived += (sender, message) => { if (message is ExecuteRecipeMessage recipe) run.Enqueue(recipe.Name); };
                // Two of the five recipes must not run: "Up elsewhere" names another adapter, and
                // "Down there" names an adapter that came up.
                await core.GetInstance<IConfigurationManager>().UpdateConfiguration(c =>
                {
                    c.Recipes.Add(NetworkRecipe("Up here", new NetworkConnectedTriggerConfiguration(), "zdup0"));
                    c.Recipes.Add(NetworkRecipe("Any up", new NetworkConnectedTriggerConfiguration(), ""));
                    c.Recipes.Add(NetworkRecipe("Up elsewhere", new NetworkConnectedTriggerConfiguration(), "zdother0"));
                    c.Recipes.Add(NetworkRecipe("Down here", new NetworkDisconnectedTriggerConfiguration(), "zddown0"));
                    c.Recipes.Add(NetworkRecipe("Down there", new NetworkDisconnectedTriggerConfiguration(), "zdup0"));
                });

                Ip("link set zdup0 up");
                Ip("link set zdup1 up");
                Ip("link set zddown0 down");
                // The kernel tells an adapter's state a moment after ip returns.
                await AdapterIs("zdup0", OperationalStatus.Up);
                await AdapterIs("zddown0", OperationalStatus.Down);
                // OnNetworkAddressChanged is invoked by reflection so the controller checks the
                // adapters now, rather than depending on an address-change event arriving.
                var controller = core.GetAllInstances<IEventDrivenService>().OfType<NetworkTriggerController>().Single();
                typeof(NetworkTriggerController).GetMethod("OnNetworkAddressChanged", BindingFlags.NonPublic | BindingFlags.Instance)
                    .Invoke(controller, new object[] { null, EventArgs.Empty });

                await WaitFor(() => run.Contains("Up here") && run.Contains("Any up") && run.Contains("Down here"));
                // The extra delay lets any recipe that should not run show up before the set is
                // checked.
                await Task.Delay(500);
                // Distinct and OrderBy make the check ignore duplicates and arrival order, so
                // exactly these three recipes must have run.
                Assert.Equal(new[] { "Any up", "Down here", "Up here" }, run.Distinct().OrderBy(name => name));
            }
            finally
            {
                // Deleting one end of a veth pair removes its peer too. The ?. covers
                // Process.Start returning null.
                Process.Start("ip", "link del zdup0")?.WaitForExit();
                Process.Start("ip", "link del zddown0")?.WaitForExit();
            }
        }
    }
}
