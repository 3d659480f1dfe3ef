/*
 * Tests the command registry and the command executor. CommandRegistryTests builds a registry from
 * a new container with SharedModule and the CommandLine part, then checks its definitions. It also
 * turns the default configuration's recipes into typed requests. CommandsTests starts the core on
 * a desktop described to NativeLayerTests.UseDesktop and builds each request from an anonymous
 * object through JSON. It runs the request through the executor, or over the message bus, and
 * checks window positions, regions, the cursor and settings.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Threading.Tasks;
using Caliburn.Micro;
using Newtonsoft.Json;
using Xunit;
using ZenriDex.Core;
using ZenriDex.Core.Commands;
using ZenriDex.Core.Commands.Mouse;
using ZenriDex.Core.Commands.Regions;
using ZenriDex.Core.Commands.Settings;
using ZenriDex.Core.Commands.Window;
using ZenriDex.Core.Communication;
using ZenriDex.Core.Communication.Messages;
using ZenriDex.Core.Events;
using ZenriDex.Core.IoC;
using ZenriDex.Core.Keyboard;
using ZenriDex.Core.Native.Windows;
using ZenriDex.Core.Regions;
using ZenriDex.Core.Settings;
using ZenriDex.Tests.Native;

namespace ZenriDex.Tests.Commands
{
    public class CommandRegistryTests
    {
        /// <summary>Every process's registry, as the CLI builds it.</summary>
        private static ICommandRegistry Registry()
        {
            // Each call builds a new container, so no registry is shared between tests.
            var container = new SimpleContainer().Use<SharedModule>();
            container.Instance(ApplicationPart.CommandLine);
            return container.GetInstance<ICommandRegistry>();
        }

        [Fact]
        public void RegistryHoldsEveryCommandWithItsArgumentsAndPrintsAsJson()
        {
            var registry = Registry();

            Assert.Equal(24, registry.Definitions.Count);
            Assert.All(registry.Definitions, d => Assert.False(string.IsNullOrEmpty(d.DisplayName)));
            var move = registry.Definitions.Single(d => d.Name == "window:move");
            // The exact order matters: ElementAt(3) and ElementAt(4) below rely on Monitor being
            // fourth and Direction fifth.
            Assert.Equal(new[] { "Window", "VirtualDesktop", "Region", "Monitor", "Direction", "Swap" }, move.Arguments.Select(a => a.Name));
            Assert.IsType<MonitorArgumentDefinition>(move.Arguments.ElementAt(3));
            Assert.IsType<EnumArgumentDefinition<Direction>>(move.Arguments.ElementAt(4));
            Assert.True(registry.Definitions.Single(d => d.Name == "mouse:position").Shared.Disabled);
            // Indented output writes a space after the colon, which the searched text requires;
            // compact output would not match.
            Assert.Contains("\"Name\": \"ui:notify\"", JsonConvert.SerializeObject(registry.Definitions, Formatting.Indented));
        }

        [Fact]
        public void DefaultRecipesBecomeTypedRequestsAsReadFromTheFile()
        {
            var registry = Registry();
            // The round trip through JSON gives the recipes' parameters in the form a JSON file
            // yields, which CreateRequest must turn into typed values such as the SnapTo flags and
            // enums below.
            var configuration = JsonConvert.DeserializeObject<Configuration>(JsonConvert.SerializeObject(new DefaultConfiguration(null).Configuration));

            var requests = configuration.Recipes.SelectMany(r => r.Ingredients)
                .Select(i => registry.CreateRequest(i.Command, i.Parameters)).ToList();

            Assert.Contains(requests.OfType<ExpandCommand.Request>(), r => r.To == (SnapTo.Window | SnapTo.Region | SnapTo.Screen) && r.Edge == Side.Left);
            Assert.Contains(requests.OfType<CyclePositionCommand.Request>(), r => r.Preset == GridPosition.BottomRight);
            Assert.Contains(requests.OfType<MoveCommand.Request>(), r => r.Direction == Direction.Up && r.Swap);
            // An argument name that window:move does not define makes CreateRequest throw
            // ArgumentException.
            Assert.Throws<ArgumentException>(() => registry.CreateRequest("window:move", new System.Collections.Generic.Dictionary<string, object> { { "nothing", 1 } }));
        }
    }

    public class CommandsTests : HubTestBase
    {
        /// <summary>
        /// The left-half region of these desktops; the swap test expects both windows to end up
        /// there.
        /// </summary>
        private static readonly Rectangle LeftHalf = new Rectangle(0, 0, 960, 1040);

        /// <summary>
        /// Its command name has no definition, so the core is expected to leave it unanswered.
        /// </summary>
        public class UnknownRequest : CommandRequest
        {
            public override string CommandName { get; set; } = "window:unknown";
        }

        /// <summary>
        /// Fails the test if the response carries an exception, then casts the result.
        /// </summary>
        private static async Task<CommandResult> Execute(SimpleContainer core, string name, object arguments)
        {
            var response = await Respond(core, name, arguments);
            Assert.Null(response.Exception);
            return (CommandResult)response.Result;
        }

        private static Task<CommandResponse> Respond(SimpleContainer core, string name, object arguments)
        {
            // The arguments are serialized and read back, so an anonymous object becomes a
            // string-keyed dictionary. For example, new { region = "50%,75%" } becomes region →
            // "50%,75%", and a null member stays as a null value.
            var request = core.GetInstance<ICommandRegistry>().CreateRequest(name,
                JsonConvert.DeserializeObject<System.Collections.Generic.Dictionary<string, object>>(JsonConvert.SerializeObject(arguments)));
            return core.GetInstance<ICommandExecutor>().Execute(request);
        }

        [Fact]
        public async Task RequestOnTheBusIsExecutedOnceAndAnsweredButAnUnknownOneIsNot()
        {
            NativeLayerTests.UseDesktop("window 0x10020 pid 1 class Notepad rect 100 100 900 700 title Untitled", "foreground 0x10020");
            await StartCore();
            // Requests are published on a second, user-interface part's bus, so they reach the
            // core only through messages.
            var ui = (await Start(ApplicationPart.UserInterface)).GetInstance<IMessageBus>();
            var responses = new System.Collections.Concurrent.ConcurrentBag<CommandResponse>();
            // A ConcurrentBag is used because the handler may run on another thread than the test.
            ui.MessageReceived += (s, m) => { if (m is CommandResponse r) responses.Add(r); };

            var request = new CenterCommand.Request { Window = "Notepad" };
            ui.Publish(request);
            ui.Publish(new UnknownRequest());
            // The fixed one-second wait gives the core time to answer. Assert.Single then shows
            // the centre request was answered once and the unknown one not at all.
            await Task.Delay(1000);

            var response = Assert.Single(responses);
            Assert.Equal(request.Id, response.InResponseTo);
            Assert.True(response.WasExecuted);
            Assert.IsType<CenterCommand.Result>(response.Result);
            // The rect 100 100 900 700 gives an 800 by 600 window. At 560,220 its middle is
            // 960,520.
            Assert.Equal(new Rectangle(560, 220, 800, 600), SystemWindowManager.Current.FromHandle((IntPtr)0x10020).Position);
        }

        [Fact]
        public async Task WindowIsMovedIntoARegionAndSized()
        {
            NativeLayerTests.UseDesktop("window 0x10020 pid 1 class Notepad rect 100 100 900 700 title Untitled", "foreground 0x10020");
            var core = await StartCore();
            var window = SystemWindowManager.Current.FromHandle((IntPtr)0x10020);

            // The first preset, in effect everywhere, divides each monitor into left and right.
            await Execute(core, "window:move", new { region = "50%,75%" });
            // The point 50%,75% lies in the right half, so the window fills that region: 960,0 and
            // 960 by 1040.
            Assert.Equal(new Rectangle(960, 0, 960, 1040), window.Position);

            await Execute(core, "window:move", new { direction = "Left" });
            Assert.Equal(new Rectangle(0, 0, 960, 1040), window.Position);

            // The lowercase "notepad" still finds the window of class Notepad. Half of 1920 by
            // 1040 is 960 by 520.
            await Execute(core, "window:size", new { window = "notepad", size = "50%,50%" });
            Assert.Equal(new Size(960, 520), window.Position.Size);
        }

        [Fact]
        public async Task SwapLeavesTheDisplacedWindowWhenTheMovedOneLayInNoRegion()
        {
            // Notepad spans y 1045 to 1075, below the 1040 bottom of the regions, so it lies in no
            // region. Chrome fills the left half.
            NativeLayerTests.UseDesktop("window 0x10020 pid 1 class Notepad rect 100 1045 300 1075 title Untitled",
                "window 0x10024 pid 1 class Chrome_WidgetWin_1 rect 0 0 960 1040 title New Tab", "foreground 0x10020");
            var core = await StartCore();

            await Execute(core, "window:move", new { window = "notepad", direction = "Up", swap = true });

            // Notepad moves up into the left half, and Chrome, which it displaced, keeps that same
            // rectangle.
            Assert.Equal(LeftHalf, SystemWindowManager.Current.FromHandle((IntPtr)0x10020).Position);
            Assert.Equal(LeftHalf, SystemWindowManager.Current.FromHandle((IntPtr)0x10024).Position);
        }

        [Fact]
        public async Task EdgeWithNoSnapLineAheadStaysWhereItIs()
        {
            // The right edge is already at 3840, so expanding right and contracting the top to a
            // window find nothing to snap to.
            NativeLayerTests.UseDesktop("window 0x10020 pid 1 class Notepad rect 2000 100 3840 700 title Untitled", "foreground 0x10020");
            var core = await StartCore();

            await Execute(core, "window:expand", new { window = "notepad", edge = "Right" });
            await Execute(core, "window:contract", new { window = "notepad", edge = "Top", to = "Window" });

            Assert.Equal(Rectangle.FromLTRB(2000, 100, 3840, 700), SystemWindowManager.Current.FromHandle((IntPtr)0x10020).Position);
        }

        [Fact]
        public async Task MonitorOrWindowThatMatchesNothingIsAnArgumentError()
        {
            NativeLayerTests.UseDesktop("window 0x10020 pid 1 class Notepad rect 100 100 900 700 title Untitled", "foreground 0x10020");
            var core = await StartCore();

            // Monitor "3" matches none, and "nothing" matches no window. Each comes back as an
            // ArgumentException in the response instead of being thrown.
            Assert.IsType<ArgumentException>((await Respond(core, "window:focus", new { monitor = "3", region = "50%,50%" })).Exception);
            Assert.IsType<ArgumentException>((await Respond(core, "window:maximize", new { window = "notepad", monitor = "3" })).Exception);
            Assert.IsType<ArgumentException>((await Respond(core, "window:transparency", new { window = "nothing", amount = 128 })).Exception);
        }

        [Fact]
        public async Task RegionsAreAppliedToAMonitor()
        {
            NativeLayerTests.UseDesktop();
            var core = await StartCore();
            var regions = core.GetInstance<IRegionService>();
            var first = ZenriDex.Core.Native.Monitor.AttachedMonitors.Find("1");
            // Before the apply, the active preset gives monitor 1 two regions; Quarters gives it
            // four.
            Assert.Equal(2, regions.Regions.Count(first.WorkingArea.Contains));

            await Execute(core, "regions:apply", new { monitor = "1", name = "Quarters" });

            Assert.Equal("Quarters", regions.GetActiveRegionForMonitor(first).Name);
            Assert.Equal(4, regions.Regions.Count(first.WorkingArea.Contains));
        }

        [Fact]
        public async Task MouseIsPositionedOnAMonitor()
        {
            NativeLayerTests.UseDesktop();
            var core = await StartCore();

            // With no window, 25%,50% resolves to 960,540. The next assert checks that the system
            // cursor really moved there.
            var result = (PositionCommand.Result)await Execute(core, "mouse:position", new { position = "25%,50%", window = (string)null });

            Assert.Equal(new Point(960, 540), result.Position);
            Assert.Equal(result.Position, System.Windows.Forms.Cursor.Position);
        }

        [Fact]
        public async Task SettingIsToggledAndSet()
        {
            var core = await StartCore();
            var configuration = core.GetInstance<IConfigurationManager>();

            // Toggle flips passiveMode, which is asserted true afterwards.
            await Execute(core, "settings:set", new { setting = "behavior.passiveMode", mode = "Toggle" });
            await Execute(core, "settings:set", new { setting = "updates.channel", value = "Beta" });

            await Execute(core, "settings:set", new { setting = "language", value = "da" });
            // Setting language to null after "da" clears it, as the null assert shows.
            await Execute(core, "settings:set", new { setting = "language", value = (string)null });

            Assert.True(configuration.Configuration.Behavior.PassiveMode);
            Assert.Null(configuration.Configuration.Language);
            Assert.Equal(UpdateChannelType.Beta, configuration.Configuration.Updates.Channel);
        }
    }
}
