/*
 * Registers the core process's services in a Caliburn.Micro SimpleContainer. It pulls in other
 * modules through Use and registers its own services as singletons. Many services share the
 * IEventDrivenService key, and several share the IAsyncInitializerService key, so the container
 * holds a list under each of those keys instead of a single entry.
 */
using ZenriDex.Core.Communication.Messages;
using ZenriDex.Core.Keyboard;
using ZenriDex.Core.Logging;
using ZenriDex.Core.Regions;
using CommandLine;
using ZenriDex.Core.Settings;
using ZenriDex.Core.Update;
using Caliburn.Micro;
using ZenriDex.Core.Commands;
using ZenriDex.Core.Commands.License;
using ZenriDex.Core.Commands.Mouse;
using ZenriDex.Core.Commands.Regions;
using ZenriDex.Core.Commands.Settings;
using ZenriDex.Core.Commands.Window;
using ZenriDex.Core.Recipes;
using ZenriDex.Core.Recipes.Triggers;

namespace ZenriDex.Core.IoC
{
    public class ServerModule : IModule
    {
        /// <summary>
        /// Only adds registrations; nothing is created here, because Caliburn singletons are built
        /// on first request.
        /// </summary>
        public void Register(SimpleContainer container)
        {
            container.Use<ConfigurationModule<CoreConfigurationManager>>();

            // Bootstrapper is registered under its concrete type, so it is resolved by that type
            // rather than through an interface.
            container.Singleton<Bootstrapper>();
            container.Singleton<IMonitorConfigurationManager, CoreMonitorConfigurationManager>();

            container
                .ReregisterAs<IAsyncInitializerService, IMonitorConfigurationManager>();

            container.Singleton<IAsyncInitializerService, LoggerSettingsService>();

            container.Use<SharedModule>();

            // The core runs every command but the UI's, answering the requests on the bus.
            container
                .Use<WindowCommandsImplementationModule>()
                .Use<RegionsCommandsImplementationModule>()
                .Use<MouseCommandsImplementationModule>()
                .Use<SettingsCommandsImplementationModule>()
                .Use<LicenseCommandsImplementationModule>();
            container.Singleton<ICommandExecutor, CommandExecutor>();
            container.Singleton<IEventDrivenService, CommandListener>();

            // A handler runs on every resolution, but each call returns the same shared
            // Parser.Default instance of the CommandLine library.
            container.Handler<Parser>(c => Parser.Default);
            container.Singleton<IRegionHighlightManager, RegionHighlightManager>();
            // Registers the value itself as an instance, so anything that asks for an
            // ApplicationPart in this process receives Core.
            container.Instance(ApplicationPart.Core);

            container
                .ReregisterAs<IEventDrivenService, IRegionService>();

            container.Singleton<IHotkeyManager, HotkeyManager>();
            container.Singleton<IEventDrivenService, HotkeyRegistrationService>();
            // The triggers that fire in the core; window triggers come from the Companion's hook.
            container.Singleton<IEventDrivenService, ZenriDexTriggerController>();
            // Each of these adds one more entry under the same key instead of replacing the one
            // before, so asking for all IEventDrivenService instances yields every controller.
            container.Singleton<IEventDrivenService, MonitorTriggerController>();
            container.Singleton<IEventDrivenService, VirtualDesktopTriggerController>();
            container.Singleton<IEventDrivenService, WindowsEventsTriggerController>();
            container.Singleton<IEventDrivenService, NetworkTriggerController>();

            container.Singleton<IEventDrivenService, RecipeExecutor>();
            container.Singleton<IRestartService, RestartService>();

            container
                .ReregisterAs<IEventDrivenService, IRestartService>();

            container.Singleton<IUpdateService, UpdateService>();
            container
                .ReregisterAs<IAsyncInitializerService, IUpdateService>();

            container.Singleton<ILoginRegistrationService, LoginRegistrationService>();

            container
                .ReregisterAs<IAsyncInitializerService, ILoginRegistrationService>();

            container.Singleton<ILegacyUninstaller, LegacyUninstaller>();

            // The messaging server module is added last.
            container.Use<MessagingServerModule>();
        }
    }
}
