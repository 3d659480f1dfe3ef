using Caliburn.Micro;
using Serilog;
using ZenriDex.Core.Commands;
using ZenriDex.Core.Commands.License;
using ZenriDex.Core.Commands.Mouse;
using ZenriDex.Core.Commands.Regions;
using ZenriDex.Core.Commands.Settings;
using ZenriDex.Core.Commands.UI;
using ZenriDex.Core.Commands.Window;
using ZenriDex.Core.Events;
using ZenriDex.Core.Keyboard;
using ZenriDex.Core.Native;
using ZenriDex.Core.Native.Windows;
using ZenriDex.Core.Recipes;
using ZenriDex.Core.Recipes.Triggers;
using ZenriDex.Core.Regions;
using ZenriDex.Core.Settings;
using ZenriDex.Core.Shims;
using ZenriDex.Core.UAC;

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
            // The regions in effect on each monitor, and the window operations that use them.
            container.Singleton<RegionParser>();
            container.Singleton<IRegionService, RegionService>();
            container.ReregisterAs<IAsyncInitializerService, IRegionService>();
            container.Singleton<IRecipeController, DefaultRecipeController>();
            container.Singleton<ITriggerRegistry, TriggerRegistry>();
            // The process's language, and starting processes with or without elevation.
            container.Singleton<ILanguageManager, LanguageManager>();
            container.ReregisterAs<IAsyncInitializerService, ILanguageManager>();
            container.Singleton<IUserAccountControl, UserAccountControl>();
            container.Singleton<IZenriDexWindowOperationsAccessor, ZenriDexWindowOperationsAccessor>();
            // Every command's definition, so that any process can ask for any command; each
            // command runs in the process that registers its implementation.
            container.Instance(container);
            container
                .Use<WindowCommandsModule>()
                .Use<RegionsCommandsModule>()
                .Use<MouseCommandsModule>()
                .Use<SettingsCommandsModule>()
                .Use<LicenseCommandsModule>()
                .Use<UICommandsModule>();
            container.Singleton<ICommandRegistry, CommandRegistry>();
        }
    }
}
