using Caliburn.Micro;
using Serilog;
using ZenriDex.Core.Events;
using ZenriDex.Core.Keyboard;
using ZenriDex.Core.Native.Windows;
using ZenriDex.Core.Regions;
using ZenriDex.Core.Settings;
using ZenriDex.Core.Shims;

namespace ZenriDex.Core.IoC
{
    /// <summary>
    /// What every process (core, Companion, CLI, UI) uses: the logger, its client of the message
    /// hub and the services that start the others.
    /// </summary>
    public class SharedModule : IModule
    {
        public void Register(SimpleContainer container)
        {
            // The logger LogSetup made for this process.
            container.Handler<ILogger>(c => Log.Logger);
            container.Use<MessagingClientModule>();
            container.Singleton<AsyncInitializer>();
            container.Singleton<EventDriver>();
            // The native window layer.
            container.Instance<ISystemWindowManager>(SystemWindowManager.Current);
            container.Singleton<ICursorService, CursorService>();
            container.Singleton<IKeyboardService, KeyboardService>();
            // The compatibility shims, kept in the configuration folder.
            container.Singleton<ICompatibilityShimsStore, CompatibilityShimsStore>();
            container.Singleton<ICompatibilityShimsManager, CompatibilityShimsManager>();
            // The region presets, kept in the configuration.
            container.Singleton<IPresetManager, PresetManager>();
        }
    }
}
