/*
 * Runs the core through its Bootstrapper, as the program does, with a recorder in place of user
 * account control so that no satellite or new core process is really started. Tests wait until the
 * core answers pings over the hub. They then check what it published, which executables it asked
 * to start and with what arguments or elevation, and that a RestartMessage or a second run with
 * --terminate ends the first run within the timeout. Other tests cover the restart into an updated
 * version and the per-user Run registry value that follows StartOnLogon.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Caliburn.Micro;
using Microsoft.Win32;
using Xunit;
using ZenriDex.Core;
using ZenriDex.Core.Communication;
using ZenriDex.Core.Communication.Messages;
using ZenriDex.Core.Events;
using ZenriDex.Core.Settings;
using ZenriDex.Core.UAC;
using ZenriDex.Core.Update;
using ZenriDex.Tests.Native;

namespace ZenriDex.Tests.Core
{
    public class BootstrapperTests : HubTestBase
    {
        /// <summary>Starts no process, but notes what it was asked to start.</summary>
        private class StartRecorder : IUserAccountControl
        {
            /// <summary>
            /// Guarded by its own lock, since the core's threads add to it.
            /// </summary>
            private readonly List<(ProcessStartInfo StartInfo, bool Elevated)> _started = new List<(ProcessStartInfo, bool)>();

            /// <summary>What was started so far; the core's threads add to it while a test reads it.</summary>
            public List<(ProcessStartInfo StartInfo, bool Elevated)> Started { get { lock (_started) return _started.ToList(); } }

            public bool IsEnabledOnMachine => true;

            public bool IsCurrentProcessElevated => false;

            /// <summary>
            /// Records the request and reports success with a null process.
            /// </summary>
            public bool TryRun(ProcessStartInfo startInfo, bool elevated, out Process process)
            {
                lock (_started)
                    _started.Add((startInfo, elevated));
                process = null;
                return true;
            }
        }

        /// <summary>The core as the program makes it, started by its Bootstrapper.</summary>
        private (SimpleContainer Core, Task Run) RunCore(IUserAccountControl userAccountControl = null, params string[] arguments)
        {
            var core = Core();
            UseTestPipe(core, ApplicationPart.Core);
            if (userAccountControl != null)
            {
                // The module's own IUserAccountControl is unregistered first, so that the recorder
                // is the one resolved.
                core.UnregisterHandler<IUserAccountControl>();
                core.Instance(userAccountControl);
            }

            // Run is not awaited here: its task ends only when the core stops, and the tests bound
            // it with Bounded.
            return (core, core.GetInstance<Bootstrapper>().Run(arguments));
        }

        /// <summary>Pings until the core answers.</summary>
        private static async Task WaitForCore(IMessageBus bus)
        {
            var pongs = new List<Pong>();
            // Subscribed before the first ping so that no answer is missed. Pongs from other parts
            // are ignored, and the list is locked because messages arrive on another thread.
            bus.MessageReceived += (s, m) => { if (m is Pong pong && pong.Sender == ApplicationPart.Core) lock (pongs) pongs.Add(pong); };
            await WaitFor(() =>
            {
                // A ping goes out on every poll, so one sent before the core listens is made up
                // for by the next.
                bus.Publish(new Ping());
                lock (pongs) return pongs.Any();
            });
        }

        [Fact]
        public async Task CoreStartsWithItsConfigurationAndStopsWhenTerminated()
        {
            NativeLayerTests.UseDesktop();
            var recorder = new StartRecorder();
            var (_, run) = RunCore(recorder);
            var ui = (await Start(ApplicationPart.UserInterface)).GetInstance<IMessageBus>();

            await WaitForCore(ui);
            // By the time the core answers, it has written its configuration into the test's
            // AppData folder.
            Assert.True(File.Exists(ConfigurationPath));
            // What the core tells the parts that join it: a plain build's updates are unmanaged.
            // (The hub may pass them on after the core's answer to the ping.)
            await WaitFor(() => ui.GetStateMessage<UpdateStateMessage>(UpdateStateMessage.KeyName)?.State == UpdateState.Unmanaged);
            await WaitFor(() => ui.GetStateMessage<ElevationStateMessage>(ElevationStateMessage.KeyName) != null);
            // Both satellites are beside the tests, as beside ZenriDex.exe.
            await WaitFor(() => recorder.Started.Count == 2);
            var folder = Path.GetDirectoryName(Bootstrapper.ExecutablePath);
            // Companion first, then UI, each taken from the executable's folder.
            Assert.Equal(new[] { "ZenriDex.Companion.exe", "ZenriDex.UI.exe" }.Select(satellite => Path.Combine(folder, satellite)), recorder.Started.Select(started => started.StartInfo.FileName));
            // Each start carries the handshake argument and nothing else.
            Assert.All(recorder.Started, started => Assert.Equal(SatelliteHelper.HandshakeArgument, started.StartInfo.Arguments));

            // A second run with --terminate must end, and so must the first run, which it stops.
            await Bounded(RunCore(null, "--terminate").Run);
            await Bounded(run);
        }

        [Fact]
        public async Task RestartMessageStartsTheCoreAgainElevatedAsConfiguredAndEndsThisOne()
        {
            NativeLayerTests.UseDesktop();
            var recorder = new StartRecorder();
            var (core, run) = RunCore(recorder);
            var ui = (await Start(ApplicationPart.UserInterface)).GetInstance<IMessageBus>();
            await WaitForCore(ui);
            // The satellites are started once the core's services listen.
            await WaitFor(() => recorder.Started.Count == 2);

            // The setting is changed through the running core, so the restart reads RunElevated as
            // true.
            await core.GetInstance<IConfigurationManager>().UpdateConfiguration(c => c.Startup.RunElevated = true);
            ui.Publish(new RestartMessage());

            // The restart ends this run; the last start it recorded is the core's own executable,
            // elevated.
            await Bounded(run);
            var started = recorder.Started.Last();
            Assert.Equal(Bootstrapper.ExecutablePath, started.StartInfo.FileName);
            Assert.True(started.Elevated);
        }

        [Fact]
        public async Task RestartOnceAnUpdateIsReadyStartsTheNewVersion()
        {
            var recorder = new StartRecorder();
            var core = await Start(ApplicationPart.Core, c =>
            {
                c.UnregisterHandler<IUserAccountControl>();
                c.Instance<IUserAccountControl>(recorder);
            });
            // Resolving EventDriver starts the core's event-driven services, as StartCore does;
            // this core runs without a Bootstrapper.
            core.GetInstance<EventDriver>();
            var bus = core.GetInstance<IMessageBus>();

            // As the update service tells it once it has applied a release.
            bus.Publish(new UpdateStateMessage(UpdateState.ReadyToRun, "1.1.0"));
            await WaitFor(() => bus.GetStateMessage<UpdateStateMessage>(UpdateStateMessage.KeyName)?.State == UpdateState.ReadyToRun);
            bus.Publish(new RestartMessage());

            await WaitFor(() => recorder.Started.Any());
            // Two levels up from the executable: for an executable at A\B\ZenriDex.exe, the new
            // version is expected at A\app-1.1.0\ZenriDex.exe.
            var installation = Path.GetDirectoryName(Path.GetDirectoryName(Bootstrapper.ExecutablePath));
            Assert.Equal(Path.Combine(installation, "app-1.1.0", "ZenriDex.exe"), recorder.Started.Single().StartInfo.FileName);
        }

        [Fact]
        public async Task StartOnLogonIsRegisteredAndUnregisteredWithItsSetting()
        {
            var configuration = (await Start(ApplicationPart.Core)).GetInstance<IConfigurationManager>();
            // Reads the current user's Run value named ZenriDex, or null when the key or the value
            // is absent.
            string RunValue() => (string)Registry.CurrentUser.OpenSubKey(@"Software\Microsoft\Windows\CurrentVersion\Run")?.GetValue("ZenriDex");

            // With the default settings, the core registers the quoted executable path.
            Assert.Equal($"\"{Bootstrapper.ExecutablePath}\"", RunValue());

            await configuration.UpdateConfiguration(c => c.Startup.StartOnLogon = false);
            // The value is removed once the setting is turned off.
            await WaitFor(() => RunValue() == null);
        }
    }
}
