using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Security.Cryptography;
using System.Threading.Tasks;
using Caliburn.Micro;
using Xunit;
using ZenriDex.Core.Communication;
using ZenriDex.Core.Communication.Messages;
using ZenriDex.Core.IoC;
using ZenriDex.Core.Update;

namespace ZenriDex.Tests.Update
{
    /// <summary>
    /// The core as Squirrel installs it (Update.exe beside app-1.0.0, which holds the program's
    /// build but its satellites), run as its own process, with its release feed in a folder of the
    /// test's own.
    /// </summary>
    public class UpdateTests : HubTestBase
    {
        private static readonly string Build = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "..", "..", "..", "009_ZenriDex", "bin", "Debug"));

        private string Root => Path.Combine(_appData, "install");

        private string Feed => Path.Combine(_appData, "feed");

        /// <summary>
        /// Puts a package of that version, holding the program, in the feed, and answers its line of
        /// RELEASES.
        /// </summary>
        private string Package(string version)
        {
            var file = $"ZenriDex-{version}-full.nupkg";
            using (var package = ZipFile.Open(Path.Combine(Feed, file), ZipArchiveMode.Create))
                package.CreateEntryFromFile(Path.Combine(Build, "ZenriDex.exe"), "lib/net48/ZenriDex.exe");

            var bytes = File.ReadAllBytes(Path.Combine(Feed, file));
            using (var sha1 = SHA1.Create())
                return $"{BitConverter.ToString(sha1.ComputeHash(bytes)).Replace("-", "")} {file} {bytes.Length}";
        }

        /// <summary>A part's bus on the running core's hub, as the program's own parts connect.</summary>
        private async Task<IMessageBus> ConnectToTheCore()
        {
            var container = new SimpleContainer().Use<SatelliteModule>();
            container.UnregisterHandler<ApplicationPart>();
            container.Instance(ApplicationPart.UserInterface);
            return await Connect(container);
        }

        [Fact]
        public async Task InstalledCoreChecksItsFeedAndAppliesANewerRelease()
        {
            var installed = Path.Combine(Root, "app-1.0.0");
            Directory.CreateDirectory(Feed);
            foreach (var path in Directory.GetFiles(Build, "*", SearchOption.AllDirectories).Where(p => !p.Contains("ZenriDex.Companion") && !p.Contains("ZenriDex.UI")))
            {
                Directory.CreateDirectory(Path.GetDirectoryName(installed + path.Substring(Build.Length)));
                File.Copy(path, installed + path.Substring(Build.Length));
            }
            File.WriteAllText(Path.Combine(installed, "ZenriDex.exe.config"), $"<configuration><appSettings><add key=\"UpdateFeed\" value=\"{Feed}\" /></appSettings></configuration>");
            File.WriteAllText(Path.Combine(Root, "Update.exe"), "");
            var current = Package("1.0.0");
            File.WriteAllText(Path.Combine(Feed, "RELEASES"), current);

            // The core keeps its desktop and its registry (Mono's, in the home folder) apart from the
            // tests'.
            var start = new ProcessStartInfo(Path.Combine(installed, "ZenriDex.exe")) { UseShellExecute = false };
            start.EnvironmentVariables["HOME"] = Directory.CreateDirectory(Path.Combine(_appData, "home")).FullName;
            start.EnvironmentVariables["ZENRIDEX_DESKTOP"] = Path.Combine(_appData, "desktop");
            File.WriteAllText(start.EnvironmentVariables["ZENRIDEX_DESKTOP"], "monitor rect 0 0 1920 1080 work 0 0 1920 1040 primary 1\n");
            var core = Process.Start(start);
            try
            {
                // Updates are enabled: the core checks at its start, and finds nothing newer.
                var bus = await ConnectToTheCore();
                await WaitFor(() => bus.GetStateMessage<UpdateStateMessage>(UpdateStateMessage.KeyName)?.State == UpdateState.NoUpdate);
                var states = new ConcurrentQueue<UpdateStateMessage>();
                bus.MessageReceived += (sender, message) => { if (message is UpdateStateMessage state) states.Enqueue(state); };

                // A package that is not the one RELEASES names fails the update.
                var newer = Package("1.1.0");
                File.WriteAllText(Path.Combine(Feed, "RELEASES"), current + "\n" + new string('0', 40) + newer.Substring(40));
                bus.Publish(new CheckForUpdateMessage());
                await WaitFor(() => states.Any(s => s.State == UpdateState.Failed));
                Assert.False(Directory.Exists(Path.Combine(Root, "app-1.1.0")));

                states = new ConcurrentQueue<UpdateStateMessage>();
                File.WriteAllText(Path.Combine(Feed, "RELEASES"), current + "\n" + newer);
                bus.Publish(new CheckForUpdateMessage());
                await WaitFor(() => states.Any(s => s.State == UpdateState.ReadyToRun));
                Assert.Equal(new[] { UpdateState.CheckingForUpdates, UpdateState.UpdateAvailable, UpdateState.Downloading, UpdateState.Installing, UpdateState.ReadyToRun },
                    states.Select(s => s.State).ToArray());
                Assert.All(states.Skip(1), s => Assert.Equal("1.1.0", s.Version));
                Assert.True(File.Exists(Path.Combine(Root, "app-1.1.0", "ZenriDex.exe")));

                await bus.PublishWait<ExitMessage>(new ExitMessage());
                core.WaitForExit(10000);
            }
            finally
            {
                if (!core.HasExited)
                    core.Kill();
            }
        }
    }
}
