/*
 * Starts core and satellite containers against the base class's configuration file and follows the
 * configuration through its life cycle. The tests cover defaults written on first start and read
 * back on the next, changes requested from another process, outside edits of the file reaching
 * subscribers, restoring one section to its defaults, saving presets, per-monitor settings and
 * compatibility shims.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using Caliburn.Micro;
using Newtonsoft.Json;
using Xunit;
using ZenriDex.Core.Communication.Messages;
using ZenriDex.Core.Native.Windows;
using ZenriDex.Core.Regions;
using ZenriDex.Core.Settings;
using ZenriDex.Core.Shims;

namespace ZenriDex.Tests.Settings
{
    public class ConfigurationTests : HubTestBase
    {
        [Fact]
        public async Task FirstStartWritesTheDefaultsAndTheNextReadsThemBack()
        {
            var first = (await Start(ApplicationPart.Core)).GetInstance<IConfigurationManager>();
            // With no file present yet, the core starts from the defaults and writes them out.
            Assert.True(first.InitializedFromDefaultConfiguration);
            Assert.True(File.Exists(ConfigurationPath));

            var next = (await Start(ApplicationPart.Core)).GetInstance<IConfigurationManager>();
            Assert.False(next.InitializedFromDefaultConfiguration);
            // Comparing the serialized forms checks that everything read back equals a fresh
            // DefaultConfiguration.
            Assert.Equal(JsonConvert.SerializeObject(new DefaultConfiguration(null).Configuration), JsonConvert.SerializeObject(next.Configuration));
        }

        [Fact]
        public async Task ChangeAskedForOverTheBusIsWrittenAndAnnounced()
        {
            await Start(ApplicationPart.Core);
            var ui = (await Start(ApplicationPart.UserInterface)).GetInstance<IConfigurationManager>();

            // Once the update from the user-interface process completes, both that process's copy
            // and the file on disk hold the new language.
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
            // A change announced before the edit (the core's own first write) holds the old value.
            companion.SubscribeTo(c => c.Behavior.PassiveMode).Changed += (sender, args) =>
            {
                if (companion.Configuration.Behavior.PassiveMode)
                    changed.TrySetResult(true);
            };

            // The edit depends on the file's exact text, "PassiveMode": false; any other layout
            // would leave the file unchanged and the changed task would never complete.
            File.WriteAllText(ConfigurationPath, File.ReadAllText(ConfigurationPath).Replace("\"PassiveMode\": false", "\"PassiveMode\": true"));

            await Bounded(changed.Task);
        }

        [Fact]
        public async Task OneDefaultIsRestoredAndTheRestKept()
        {
            var core = await Start(ApplicationPart.Core);
            var manager = core.GetInstance<IConfigurationManager>();
            await manager.UpdateConfiguration(c => { c.Behavior.PassiveMode = true; c.Language = "de"; });
            Assert.True(manager.Configuration.Behavior.PassiveMode);

            // Only the Behavior section is reset, so Language, set in the same update, stays "de".
            await core.GetInstance<IConfigurationResetter>().RestoreDefaults(c => c.Behavior);

            Assert.False(manager.Configuration.Behavior.PassiveMode);
            Assert.Equal("de", manager.Configuration.Language);
        }

        [Fact]
        public async Task PresetIsSavedIntoAConfigurationWithoutPresets()
        {
            var core = await Start(ApplicationPart.Core);
            // Presets is set to null so that SavePreset has to cope with a missing list.
            await core.GetInstance<IConfigurationManager>().UpdateConfiguration(c => c.Presets = null);
            var presets = core.GetInstance<IPresetManager>();

            await presets.SavePreset(new SplitRegionConfiguration { Name = "Halves" });

            // The lookup name differs in case from the saved name "Halves".
            Assert.Equal("Halves", presets.Get("halves").Name);
        }

        [Fact]
        public async Task MonitorSettingsAskedForElsewhereAreFoundByIdOrByRanking()
        {
            var core = (await Start(ApplicationPart.Core)).GetInstance<IMonitorConfigurationManager>();
            var ui = (await Start(ApplicationPart.UserInterface)).GetInstance<IMonitorConfigurationManager>();

            // The update is made from the user-interface process and then read back in both
            // processes.
            await Bounded(ui.UpdateConfiguration("Monitor 1", c => { c.Active = new SplitRegionConfiguration { Name = "Halves" }; c.Identifiers.SerialNumber = "S1"; }));

            // An exact id match is found even when the ranking gives 0 to every candidate.
            Assert.Equal("Halves", core.GetForMonitor("Monitor 1", ids => 0).Active.Name);
            // Monitor 2 has no settings of its own, so a ranking that scores serial number S1
            // above 0 picks Monitor 1's settings.
            Assert.Equal("Halves", ui.GetForMonitor("Monitor 2", ids => ids.SerialNumber == "S1" ? 1 : 0).Active.Name);
            // When every candidate is ranked 0, nothing is taken over and Active stays null.
            Assert.Null(ui.GetForMonitor("Monitor 2", ids => 0).Active);
        }

        [Fact]
        public async Task ShimAppliesToItsWindowsWhileEnabled()
        {
            // This test writes its own desktop file under _appData instead of calling UseDesktop,
            // so the file has no monitor lines.
            var desktop = Path.Combine(_appData, "desktop");
            Directory.CreateDirectory(_appData);
            File.WriteAllText(desktop, "window 0x10020 pid 1 class Notepad rect 100 100 900 700 title Untitled\n");
            Environment.SetEnvironmentVariable("ZENRIDEX_DESKTOP", desktop);
            var core = await Start(ApplicationPart.Core);
            var shims = core.GetInstance<ICompatibilityShimsManager>();
            var window = core.GetInstance<ISystemWindowManager>().FromHandle((IntPtr)0x10020);

            // The shim lists the class in lower case and still matches the window.
            await core.GetInstance<ICompatibilityShimsStore>().SaveAsync(new[] { new Shim { Id = "notepad", WindowClasses = new[] { "notepad" }, Ignore = true, DefaultEnabled = true, CanDisable = true } });
            Assert.True(shims.IsIgnoredWindow(window));

            // Turning the shim off in the configuration overrides its DefaultEnabled setting.
            await core.GetInstance<IConfigurationManager>().UpdateConfiguration(c => c.Shims.Toggled["notepad"] = false);
            Assert.False(shims.IsIgnoredWindow(window));
            // The temporary flag marks the window as ignored only until it is disposed.
            using (shims.SetTemporaryFlag(window, "ZENRIDEX_IGNORE"))
            {
                Assert.True(shims.IsIgnoredWindow(window));
            }
            Assert.False(shims.IsIgnoredWindow(window));
        }
    }
}
