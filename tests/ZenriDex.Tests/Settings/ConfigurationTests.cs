using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using Caliburn.Micro;
using Newtonsoft.Json;
using Serilog;
using Xunit;
using ZenriDex.Core.Communication;
using ZenriDex.Core.Communication.Messages;
using ZenriDex.Core.IoC;
using ZenriDex.Core.Native.Windows;
using ZenriDex.Core.Regions;
using ZenriDex.Core.Settings;
using ZenriDex.Core.Shims;

namespace ZenriDex.Tests.Settings
{
    /// <summary>
    /// Processes made of the program's modules (the satellites of SatelliteModule, Core of the
    /// settings part of ServerModule), around a hub, on a pipe and an AppData folder of the
    /// test's own. They join the desktop stand-in's collection, whose file is process-wide.
    /// </summary>
    [Collection("Desktop")]
    public class ConfigurationTests : IDisposable
    {
        private static readonly TimeSpan Timeout = TimeSpan.FromSeconds(10);
        private readonly string _appData = Path.Combine(Path.GetTempPath(), "zenridex-" + Guid.NewGuid().ToString("N"));
        private readonly string _pipe = "ZenriDex-test-" + Guid.NewGuid().ToString("N");
        private readonly List<IMessageBus> _buses = new List<IMessageBus>();
        private readonly NamedPipeServerManager _hub;

        public ConfigurationTests()
        {
            Environment.SetEnvironmentVariable("AppData", _appData);
            var server = new SimpleContainer().Use<SharedModule>().Use<MessagingServerModule>();
            server.UnregisterHandler<NamedPipeServerManagerOptions>();
            server.Instance(new NamedPipeServerManagerOptions(_pipe));
            _hub = server.GetInstance<NamedPipeServerManager>();
        }

        private string ConfigurationPath => Path.Combine(_appData, "ZenriDex", "config.json");

        public void Dispose()
        {
            _hub.Dispose();
            _buses.ForEach(bus => bus.Dispose());
            Directory.Delete(_appData, true);
        }

        [Fact]
        public async Task FirstStartWritesTheDefaultsAndTheNextReadsThemBack()
        {
            var first = (await Start(ApplicationPart.Core)).GetInstance<IConfigurationManager>();
            Assert.True(first.InitializedFromDefaultConfiguration);
            Assert.True(File.Exists(ConfigurationPath));

            var next = (await Start(ApplicationPart.Core)).GetInstance<IConfigurationManager>();
            Assert.False(next.InitializedFromDefaultConfiguration);
            Assert.Equal(JsonConvert.SerializeObject(new DefaultConfiguration(null).Configuration), JsonConvert.SerializeObject(next.Configuration));
        }

        [Fact]
        public async Task ChangeAskedForOverTheBusIsWrittenAndAnnounced()
        {
            await Start(ApplicationPart.Core);
            var ui = (await Start(ApplicationPart.UserInterface)).GetInstance<IConfigurationManager>();

            await Bounded(ui.UpdateConfiguration(c => c.Language = "de"));

            Assert.Equal("de", ui.Configuration.Language);
            Assert.Equal("de", JsonConvert.DeserializeObject<Configuration>(File.ReadAllText(ConfigurationPath)).Language);
        }

        [Fact]
        public async Task OutsideEditOfTheFileReachesASubscriber()
        {
            await Start(ApplicationPart.Core);
            var companion = (await Start(ApplicationPart.CompanionX64)).GetInstance<IConfigurationManager>();
            var changed = new TaskCompletionSource<bool>();
            companion.SubscribeTo(c => c.Behavior.PassiveMode).Changed += (sender, args) => changed.TrySetResult(companion.Configuration.Behavior.PassiveMode);

            File.WriteAllText(ConfigurationPath, File.ReadAllText(ConfigurationPath).Replace("\"PassiveMode\": false", "\"PassiveMode\": true"));

            await Bounded(changed.Task);
            Assert.True(changed.Task.Result);
        }

        [Fact]
        public async Task OneDefaultIsRestoredAndTheRestKept()
        {
            var core = await Start(ApplicationPart.Core);
            var manager = core.GetInstance<IConfigurationManager>();
            await manager.UpdateConfiguration(c => { c.Behavior.PassiveMode = true; c.Language = "de"; });
            Assert.True(manager.Configuration.Behavior.PassiveMode);

            await core.GetInstance<IConfigurationResetter>().RestoreDefaults(c => c.Behavior);

            Assert.False(manager.Configuration.Behavior.PassiveMode);
            Assert.Equal("de", manager.Configuration.Language);
        }

        [Fact]
        public async Task PresetIsSavedIntoAConfigurationWithoutPresets()
        {
            var core = await Start(ApplicationPart.Core);
            await core.GetInstance<IConfigurationManager>().UpdateConfiguration(c => c.Presets = null);
            var presets = core.GetInstance<IPresetManager>();

            await presets.SavePreset(new SplitRegionConfiguration { Name = "Halves" });

            Assert.Equal("Halves", presets.Get("halves").Name);
        }

        [Fact]
        public async Task MonitorSettingsAskedForElsewhereAreFoundByIdOrByRanking()
        {
            var core = (await Start(ApplicationPart.Core)).GetInstance<IMonitorConfigurationManager>();
            var ui = (await Start(ApplicationPart.UserInterface)).GetInstance<IMonitorConfigurationManager>();

            await Bounded(ui.UpdateConfiguration("Monitor 1", c => { c.Active = new SplitRegionConfiguration { Name = "Halves" }; c.Identifiers.SerialNumber = "S1"; }));

            Assert.Equal("Halves", core.GetForMonitor("Monitor 1", ids => 0).Active.Name);
            Assert.Equal("Halves", ui.GetForMonitor("Monitor 2", ids => ids.SerialNumber == "S1" ? 1 : 0).Active.Name);
            Assert.Null(ui.GetForMonitor("Monitor 2", ids => 0).Active);
        }

        [Fact]
        public async Task ShimAppliesToItsWindowsWhileEnabled()
        {
            var desktop = Path.Combine(_appData, "desktop");
            Directory.CreateDirectory(_appData);
            File.WriteAllText(desktop, "window 0x10020 pid 1 class Notepad rect 100 100 900 700 title Untitled\n");
            Environment.SetEnvironmentVariable("ZENRIDEX_DESKTOP", desktop);
            var core = await Start(ApplicationPart.Core);
            var shims = core.GetInstance<ICompatibilityShimsManager>();
            var window = core.GetInstance<ISystemWindowManager>().FromHandle((IntPtr)0x10020);

            await core.GetInstance<ICompatibilityShimsStore>().SaveAsync(new[] { new Shim { Id = "notepad", WindowClasses = new[] { "notepad" }, Ignore = true, DefaultEnabled = true, CanDisable = true } });
            Assert.True(shims.IsIgnoredWindow(window));

            await core.GetInstance<IConfigurationManager>().UpdateConfiguration(c => c.Shims.Toggled["notepad"] = false);
            Assert.False(shims.IsIgnoredWindow(window));
            using (shims.SetTemporaryFlag(window, "ZENRIDEX_IGNORE"))
            {
                Assert.True(shims.IsIgnoredWindow(window));
            }
            Assert.False(shims.IsIgnoredWindow(window));
        }

        /// <summary>
        /// Starts a process's configuration the way the program does: initializers first, then
        /// the connection to the hub, which counts it before passing it messages.
        /// </summary>
        private async Task<SimpleContainer> Start(ApplicationPart part)
        {
            var container = new SimpleContainer();
            if (part == ApplicationPart.Core)
            {
                container.Use<ConfigurationModule<CoreConfigurationManager>>();
                container.Singleton<IMonitorConfigurationManager, CoreMonitorConfigurationManager>();
                container.ReregisterAs<IAsyncInitializerService, IMonitorConfigurationManager>();
                container.Use<SharedModule>();
            }
            else
            {
                container.Use<SatelliteModule>();
            }

            container.Instance(part);
            container.UnregisterHandler<NamedPipeClient>();
            container.Singleton(c => new NamedPipeClient(c.GetInstance<ILogger>(), c.GetInstance<IMessageProtocol>(), _pipe, "."),
                client => { client.Use<ClientCountBehavior.Client>(); client.Use<StateBehavior.Client>(); });

            await container.GetInstance<AsyncInitializer>().InitializeAsync();
            var bus = container.GetInstance<IMessageBus>();
            _buses.Add(bus);
            await Bounded(bus.Connect());
            var started = DateTime.Now;
            while (bus.ClientCount < _buses.Count && DateTime.Now - started < Timeout)
            {
                await Task.Delay(20);
            }

            return container;
        }

        private static async Task Bounded(Task task)
        {
            Assert.True(await Task.WhenAny(task, Task.Delay(Timeout)) == task, "Timed out.");
            await task;
        }
    }
}
