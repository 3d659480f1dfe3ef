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
using ZenriDex.Core.Settings;

namespace ZenriDex.Tests.Settings
{
    /// <summary>
    /// Processes made of the program's modules (SharedModule and ConfigurationModule, Core also
    /// hosting the hub), on a pipe and an AppData folder of the test's own.
    /// </summary>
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
            var first = (await Start<CoreConfigurationManager>(ApplicationPart.Core)).GetInstance<IConfigurationManager>();
            Assert.True(first.InitializedFromDefaultConfiguration);
            Assert.True(File.Exists(ConfigurationPath));

            var next = (await Start<CoreConfigurationManager>(ApplicationPart.Core)).GetInstance<IConfigurationManager>();
            Assert.False(next.InitializedFromDefaultConfiguration);
            Assert.Equal(JsonConvert.SerializeObject(new DefaultConfiguration(null).Configuration), JsonConvert.SerializeObject(next.Configuration));
        }

        [Fact]
        public async Task ChangeAskedForOverTheBusIsWrittenAndAnnounced()
        {
            await Start<CoreConfigurationManager>(ApplicationPart.Core);
            var ui = (await Start<SatelliteConfigurationManager>(ApplicationPart.UserInterface)).GetInstance<IConfigurationManager>();

            await Bounded(ui.UpdateConfiguration(c => c.Language = "de"));

            Assert.Equal("de", ui.Configuration.Language);
            Assert.Equal("de", JsonConvert.DeserializeObject<Configuration>(File.ReadAllText(ConfigurationPath)).Language);
        }

        [Fact]
        public async Task OutsideEditOfTheFileReachesASubscriber()
        {
            await Start<CoreConfigurationManager>(ApplicationPart.Core);
            var companion = (await Start<SatelliteConfigurationManager>(ApplicationPart.CompanionX64)).GetInstance<IConfigurationManager>();
            var changed = new TaskCompletionSource<bool>();
            companion.SubscribeTo(c => c.Behavior.PassiveMode).Changed += (sender, args) => changed.TrySetResult(companion.Configuration.Behavior.PassiveMode);

            File.WriteAllText(ConfigurationPath, File.ReadAllText(ConfigurationPath).Replace("\"PassiveMode\": false", "\"PassiveMode\": true"));

            await Bounded(changed.Task);
            Assert.True(changed.Task.Result);
        }

        [Fact]
        public async Task OneDefaultIsRestoredAndTheRestKept()
        {
            var core = await Start<CoreConfigurationManager>(ApplicationPart.Core);
            var manager = core.GetInstance<IConfigurationManager>();
            await manager.UpdateConfiguration(c => { c.Behavior.PassiveMode = true; c.Language = "de"; });
            Assert.True(manager.Configuration.Behavior.PassiveMode);

            await core.GetInstance<IConfigurationResetter>().RestoreDefaults(c => c.Behavior);

            Assert.False(manager.Configuration.Behavior.PassiveMode);
            Assert.Equal("de", manager.Configuration.Language);
        }

        /// <summary>
        /// Starts a process's configuration the way the program does: initializers first, then
        /// the connection to the hub, which counts it before passing it messages.
        /// </summary>
        private async Task<SimpleContainer> Start<TManager>(ApplicationPart part) where TManager : IConfigurationManager
        {
            var container = new SimpleContainer().Use<ConfigurationModule<TManager>>().Use<SharedModule>();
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
