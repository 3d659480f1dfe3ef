using System;
using System.Threading.Tasks;
using System.Windows;
using Caliburn.Micro;
using ZenriDex.Core;
using ZenriDex.Core.Commands.UI;
using ZenriDex.Core.Communication;
using ZenriDex.Core.Communication.Messages;
using ZenriDex.Core.Events;
using ZenriDex.Core.IoC;
using ZenriDex.Core.Keyboard;
using ZenriDex.Core.Settings;
using ZenriDex.UI.Components.Settings;
using ZenriDex.UI.Components.Settings.Compatibility;
using ZenriDex.UI.Components.Settings.ErrorReporting;
using ZenriDex.UI.Components.Settings.Language;
using ZenriDex.UI.Components.Settings.Recipes;
using ZenriDex.UI.Components.Settings.Recipes.Editor;
using ZenriDex.UI.Components.Settings.Startup;
using ZenriDex.UI.Components.Settings.Update;
using ZenriDex.UI.Helpers.Dialogs;
using ZenriDex.UI.ViewModels;
using RecipesIndexViewModel = ZenriDex.UI.Components.Settings.Recipes.Index.IndexViewModel;

namespace ZenriDex.UI
{
    /// <summary>
    /// The UI process, a satellite that the core starts: the tray, the settings window, the region
    /// editor and the ui:* commands. It ends with an ExitMessage.
    /// </summary>
    internal static class Program
    {
        [STAThread]
        internal static void Main(string[] arguments)
        {
            // Without a valid handshake argument the process exits before logging or any window is
            // created.
            if (!SatelliteHelper.EnsureSecretHandshake(arguments))
                return;

            LogSetup.Setup(ApplicationPart.UserInterface, true);

            var application = new Application { ShutdownMode = ShutdownMode.OnExplicitShutdown };
            application.Startup += async (sender, args) => await Start(application);
            application.Run();
        }

        /// <summary>
        /// As the Companion starts: services initialized, the bus connected, then what shows and
        /// what answers on the bus.
        /// </summary>
        private static async Task Start(Application application)
        {
            // Caliburn's work for the UI goes to this thread's dispatcher.
            PlatformProvider.Current = new XamlPlatformProvider();
            var container = CreateContainer();
            await container.GetInstance<AsyncInitializer>().InitializeAsync();

            var bus = container.GetInstance<IMessageBus>();
            await bus.Connect();
            bus.MessageReceived += (sender, message) =>
            {
                if (message is ExitMessage)
                    application.Dispatcher.Invoke(application.Shutdown);
            };

            var tray = container.GetInstance<NotificationIconViewModel>();
            ViewModelBinder.Bind(tray, ViewLocator.LocateForModel(tray, null, null), null);

            // The command listener among them answers ui:open, ui:close and ui:notify.
            container.GetInstance<EventDriver>();
        }

        private static SimpleContainer CreateContainer()
        {
            var result = new LoggerContextContainer();
            result.Use<SatelliteModule>();
            result.Instance(ApplicationPart.UserInterface);
            result.Use<UICommandsImplementationModule>();
            result.Singleton<IHotkeyManager, HotkeyManager>();

            result.Singleton<IWindowManager, FluentWindowManager>();
            result.Singleton<IDialogManager, DialogManager>();
            result.Singleton<NotificationIconViewModel>();
            result.ReregisterAs<INotifyUser, NotificationIconViewModel>();
            result.Singleton<IWindowController, WindowController>();
            result.Singleton<SetRegionsWindowManager>();
            result.Singleton<ISetRegionViewModelFactory, SetRegionViewModelFactory>();

            // The settings window's pages, in the order of its menu.
            result.Singleton<SettingsViewModel>();
            result.Singleton<ISettingsPage, RecipesViewModel>();
            result.Singleton<ISettingsPage, StartupViewModel>();
            result.Singleton<ISettingsPage, CompatibilityViewModel>();
            result.Singleton<ISettingsPage, UpdateViewModel>();
            result.Singleton<ISettingsPage, LanguageViewModel>();
            result.Singleton<ISettingsPage, ErrorReportingViewModel>();

            // The recipe editor.
            result.Singleton<RecipesIndexViewModel>();
            result.Singleton<EditorViewModelFactory>();
            result.Singleton<IRecipeViewModelHelper, RecipeViewModelHelper>();
            return result;
        }
    }
}
