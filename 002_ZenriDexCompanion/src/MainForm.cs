/*
 * Hosts the companion as a hidden message-source window and wires up its services. The constructor
 * builds the container with the satellite module, the process part chosen by bitness, the window
 * message handlers, the hook, the dispatcher, four auto-initialised controllers, and this form as
 * the IWindowMessageSource. OnLoad then starts things in a fixed order: async initialisation,
 * property injection, bus connection and the ExitMessage subscription, event driver resolution,
 * and last, enabling the hook.
 */
using Caliburn.Micro;
using ZenriDex.Companion.Hook;
using ZenriDex.Companion.MessageHandlers;
using ZenriDex.Core;
using ZenriDex.Core.Communication;
using ZenriDex.Core.Communication.Messages;
using ZenriDex.Core.Events;
using ZenriDex.Core.IoC;
using ZenriDex.Core.Native;
using ZenriDex.Core.Regions;
using ZenriDex.Core.Settings;
using Serilog;
using System;
using System.Windows.Forms;

namespace ZenriDex.Companion
{
    internal class MainForm : HiddenWindowMessageSource
    {
        private readonly SimpleContainer _container;
        private EventDriver _eventDriver;

        public MainForm()
        {
            // Built in the constructor so every registration exists before OnLoad resolves
            // anything.
            _container = this.CreateContainer();
        }

        protected IMessageBus Bus { get; set; }
        protected IHookController HookController { get; set; }

        protected override async void OnLoad(EventArgs eventArgs)
        {
            // Bus and HookController stay unset until BuildUp below, and nothing in this class
            // assigns them, so Connect and the hook switch must come after it.
            await _container.GetInstance<AsyncInitializer>().InitializeAsync();
            _container.BuildUp(this);

            await Bus.Connect();
            Bus.Subscribe<ExitMessage>(this);

            _eventDriver = _container.GetInstance<EventDriver>();

            HookController.Enabled = true;
        }

        private SimpleContainer CreateContainer()
        {
            //Create a new IOC, support loggerContexts (logging using the Serilog ForContext method)
            var result = new LoggerContextContainer();
            //Enable the satellite module (intended for use in satelite processes)
            result.Use<SatelliteModule>();

            //Tell the satellite about what we are
            result.Instance(Environment.Is64BitProcess ? ApplicationPart.CompanionX64 : ApplicationPart.CompanionX86);

            //Add message handlers
            result
                .Singleton<IWindowMessageHandler, MaximizeWindowMessageHandler>()
                .Singleton<IWindowMessageHandler, RestoreWindowMessageHandler>()
                .Singleton<IWindowMessageHandler, WindowActivatedWindowMessageHandler>()
                .Singleton<IWindowMessageHandler, DragWindowMessageHandler>()
                .Singleton<IWindowMessageHandler, SystemMaximizeWindowMessageHandler>()
                .Singleton<IWindowMessageHandler, CreateWindowMessageHandler>()
                .Singleton<IWindowMessageHandler, ShowWindowMessageHandler>();
            // Registered on its own line but under the same IWindowMessageHandler service, so it
            // resolves alongside the handlers above. It and DragWindowMessageHandler both react to
            // Moving and Moved.
            result.Singleton<IWindowMessageHandler, DragAndDivideMessageHandler>();

            //Setup hook
            result.Singleton<IHookController, HookController>();
            result.Singleton<IHookMethods, HookMethods>();

            result.Singleton<WindowMessageHandlerDispatcher>();

            //Make these services auto-activate
            result.Singleton<IAsyncInitializerService, SnapController>();
            result.Singleton<IAsyncInitializerService, HookWindowTransparencyController>();
            result.Singleton<IAsyncInitializerService, HookDisabledAreasController>();
            result.Singleton<IAsyncInitializerService, HookPassiveModeController>();

            //We are the IWindowMessageSource for the rest of the companion
            result.Instance<IWindowMessageSource>(this);

            return result;
        }
    }
}
