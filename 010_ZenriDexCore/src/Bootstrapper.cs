using System;
using System.Diagnostics;
using System.IO;
using System.IO.Pipes;
using System.Threading.Tasks;
using Caliburn.Micro;
using CommandLine;
using Serilog;
using ZenriDex.Core.Communication;
using ZenriDex.Core.Communication.Messages;
using ZenriDex.Core.Events;
using ZenriDex.Core.Settings;
using ZenriDex.Core.UAC;

namespace ZenriDex.Core
{
    /// <summary>
    /// The core's start: reads the arguments, loads the configuration, hosts the hub, sets the
    /// event-driven services going and starts the satellites, then runs until an ExitMessage (a
    /// restart ends this process with one too).
    /// </summary>
    public class Bootstrapper : IHandleMessage<ExitMessage>
    {
        /// <summary>
        /// The core's program, beside ZenriDex.Core wherever it runs (in an installer's host too),
        /// and the satellites beside it.
        /// </summary>
        public static string ExecutablePath => Path.Combine(Path.GetDirectoryName(typeof(Bootstrapper).Assembly.Location), "ZenriDex.exe");

        /// <summary>The satellites, started from the core's own folder.</summary>
        private static readonly string[] Satellites = { "ZenriDex.Companion.exe", "ZenriDex.UI.exe" };

        /// <summary>How long a core that is still running, as before a restart, is waited for.</summary>
        private static readonly TimeSpan RunningCoreTimeout = TimeSpan.FromSeconds(10);

        private readonly SimpleContainer _container;
        private readonly Parser _parser;
        private readonly NamedPipeServerManagerOptions _hubOptions;
        private readonly IUserAccountControl _userAccountControl;
        private readonly ILegacyUninstaller _legacyUninstaller;
        private readonly ILogger _logger;
        private readonly TaskCompletionSource<bool> _exit = new TaskCompletionSource<bool>();

        public Bootstrapper(SimpleContainer container, Parser parser, NamedPipeServerManagerOptions hubOptions, IUserAccountControl userAccountControl, ILegacyUninstaller legacyUninstaller, ILogger logger)
        {
            _container = container;
            _parser = parser;
            _hubOptions = hubOptions;
            _userAccountControl = userAccountControl;
            _legacyUninstaller = legacyUninstaller;
            _logger = logger;
        }

        /// <summary>
        /// Starts the core, and ends once it has stopped; with --terminate, asks the running core
        /// to exit instead.
        /// </summary>
        public async Task Run(string[] arguments)
        {
            Options options = null;
            _parser.ParseArguments<Options>(arguments).WithParsed(o => options = o);
            if (options == null)
            {
                return;
            }

            var bus = _container.GetInstance<IMessageBus>();
            if (options.Terminate)
            {
                if (IsCoreRunning())
                {
                    await bus.Connect();
                    // Its return through the hub tells that the hub has passed it on.
                    await bus.PublishWait<ExitMessage>(new ExitMessage());
                }

                bus.Dispose();
                return;
            }

            var started = DateTime.Now;
            while (IsCoreRunning())
            {
                if (DateTime.Now - started > RunningCoreTimeout)
                {
                    _logger.Warning("ZenriDex is already running in this session");
                    return;
                }

                await Task.Delay(200);
            }

            _logger.Information("Starting ZenriDex {Version}", GetType().Assembly.GetName().Version);
            await _container.GetInstance<AsyncInitializer>().InitializeAsync();
            var hub = _container.GetInstance<NamedPipeServerManager>();
            bus.Subscribe(this);
            await bus.Connect();
            bus.Publish(new ElevationStateMessage(_userAccountControl.IsCurrentProcessElevated));
            var eventDriver = _container.GetInstance<EventDriver>();
            foreach (var satellite in Satellites)
            {
                StartSatellite(satellite);
            }

            await _legacyUninstaller.UninstallAndAnnotate();

            await _exit.Task;
            _logger.Information("Stopping ZenriDex");
            eventDriver.Dispose();
            bus.Dispose();
            hub.Dispose();
        }

        public void HandleMessage(ExitMessage message)
        {
            _exit.TrySetResult(true);
        }

        /// <summary>
        /// A satellite that is missing or does not start is logged, and the core runs on.
        /// </summary>
        private void StartSatellite(string fileName)
        {
            var path = Path.Combine(Path.GetDirectoryName(ExecutablePath), fileName);
            if (!File.Exists(path))
            {
                _logger.Warning("Satellite {Path} is missing", path);
                return;
            }

            if (!_userAccountControl.TryRun(new ProcessStartInfo(path, SatelliteHelper.HandshakeArgument) { UseShellExecute = false }, false, out var process))
            {
                _logger.Warning("Satellite {Path} did not start", path);
                return;
            }

            if (process != null)
            {
                process.EnableRaisingEvents = true;
                process.Exited += (sender, args) => _logger.Information("Satellite {Path} ended with {ExitCode}", path, process.ExitCode);
            }
        }

        /// <summary>A core is running where the hub's pipe takes a connection.</summary>
        private bool IsCoreRunning()
        {
            using (var pipe = new NamedPipeClientStream(".", _hubOptions.PipeName, PipeDirection.InOut))
            {
                try
                {
                    pipe.Connect(100);
                    return true;
                }
                catch (Exception exception) when (exception is TimeoutException || exception is IOException)
                {
                    return false;
                }
            }
        }

        /// <summary>The core's arguments.</summary>
        public class Options
        {
            [Option("terminate", HelpText = "Asks the running ZenriDex to exit.")]
            public bool Terminate { get; set; }
        }
    }
}
