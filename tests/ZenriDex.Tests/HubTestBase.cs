using System;
using System.Collections.Generic;
using System.IO;
using System.Net.NetworkInformation;
using System.Threading.Tasks;
using Caliburn.Micro;
using Serilog;
using Xunit;
using ZenriDex.Core.Communication;
using ZenriDex.Core.Communication.Messages;
using ZenriDex.Core.Events;
using ZenriDex.Core.IoC;
using ZenriDex.Core.Settings;

namespace ZenriDex.Tests
{
    /// <summary>
    /// Processes made of the program's modules (the satellites of SatelliteModule, the core of
    /// ServerModule), around a hub, on a pipe and an AppData folder of the test's own. They
    /// join the desktop stand-in's collection, whose file is process-wide.
    /// </summary>
    [Collection("Desktop")]
    public abstract class HubTestBase : IDisposable
    {
        protected static readonly TimeSpan Timeout = TimeSpan.FromSeconds(10);
        protected readonly string _appData = Path.Combine(Path.GetTempPath(), "zenridex-" + Guid.NewGuid().ToString("N"));
        private readonly string _pipe = "ZenriDex-test-" + Guid.NewGuid().ToString("N");
        private readonly List<IMessageBus> _buses = new List<IMessageBus>();
        private readonly List<EventDriver> _drivers = new List<EventDriver>();
        protected readonly NamedPipeServerManager _hub;

        /// <summary>
        /// Every core that a test makes listens to NetworkChange and lets it go when it ends. Mono
        /// closes its network socket when the last listener goes, and the socket's handle closes
        /// that descriptor number once more when it is finalized, whatever file or pipe holds it
        /// by then; one listener for the whole run keeps the socket open.
        /// </summary>
        static HubTestBase()
        {
            NetworkChange.NetworkAddressChanged += (sender, e) => { };
        }

        protected HubTestBase()
        {
            Environment.SetEnvironmentVariable("AppData", _appData);
            var server = new SimpleContainer().Use<SharedModule>().Use<MessagingServerModule>();
            server.UnregisterHandler<NamedPipeServerManagerOptions>();
            server.Instance(new NamedPipeServerManagerOptions(_pipe));
            _hub = server.GetInstance<NamedPipeServerManager>();
        }

        protected string ConfigurationPath => Path.Combine(_appData, "ZenriDex", "config.json");

        public void Dispose()
        {
            // The hub goes first, so that it does not write to clients that are closing; the
            // cores' services let the keyboard hook go.
            _hub.Dispose();
            _drivers.ForEach(driver => driver.Dispose());
            _buses.ForEach(bus => bus.Dispose());
            if (Directory.Exists(_appData))
                Directory.Delete(_appData, true);
        }

        /// <summary>
        /// Starts a process's configuration the way the program does (the core's of ServerModule,
        /// the satellites' of SatelliteModule): initializers first, then the connection to the
        /// hub, which counts it before passing it messages.
        /// </summary>
        protected async Task<SimpleContainer> Start(ApplicationPart part, Action<SimpleContainer> register = null)
        {
            var container = part == ApplicationPart.Core ? Core() : new SimpleContainer().Use<SatelliteModule>();
            register?.Invoke(container);
            UseTestPipe(container, part);
            await container.GetInstance<AsyncInitializer>().InitializeAsync();
            await Connect(container);
            return container;
        }

        /// <summary>
        /// The core, with its event-driven services started, as the program does once the bus is
        /// connected.
        /// </summary>
        protected async Task<SimpleContainer> StartCore()
        {
            var core = await Start(ApplicationPart.Core);
            _drivers.Add(core.GetInstance<EventDriver>());
            return core;
        }

        /// <summary>
        /// The core's container; the hub that its Bootstrapper hosts is on a pipe of the test's
        /// own, beside the test's hub.
        /// </summary>
        protected SimpleContainer Core()
        {
            var core = new SimpleContainer().Use<ServerModule>();
            core.UnregisterHandler<NamedPipeServerManagerOptions>();
            core.Instance(new NamedPipeServerManagerOptions(_pipe + "-core"));
            return core;
        }

        /// <summary>
        /// Registers the process's part, and its client of the hub on the test's pipe.
        /// </summary>
        protected void UseTestPipe(SimpleContainer container, ApplicationPart part)
        {
            container.UnregisterHandler<ApplicationPart>();
            container.Instance(part);
            container.UnregisterHandler<NamedPipeClient>();
            container.Singleton(c => new NamedPipeClient(c.GetInstance<ILogger>(), c.GetInstance<IMessageProtocol>(), _pipe, "."),
                client => { client.Use<ClientCountBehavior.Client>(); client.Use<StateBehavior.Client>(); });
        }

        /// <summary>
        /// The process's bus, once the hub counts it (only then does the hub pass it messages).
        /// </summary>
        protected async Task<IMessageBus> Connect(SimpleContainer container)
        {
            var bus = container.GetInstance<IMessageBus>();
            _buses.Add(bus);
            await Bounded(bus.Connect());
            await WaitFor(() => bus.ClientCount >= _buses.Count);
            return bus;
        }

        protected static async Task WaitFor(Func<bool> condition)
        {
            var started = DateTime.Now;
            while (!condition())
            {
                Assert.True(DateTime.Now - started < Timeout, "The condition did not come true in time.");
                await Task.Delay(20);
            }
        }

        protected static async Task Bounded(Task task)
        {
            Assert.True(await Task.WhenAny(task, Task.Delay(Timeout)) == task, "Timed out.");
            await task;
        }
    }
}
