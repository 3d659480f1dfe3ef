/*
 * Backs the tray icon. Its menu actions open the region editor or settings window, or publish an
 * exit message, and its Enabled toggle is broadcast on the message bus as an EnableHookMessage. It
 * also shows tray balloon notifications for INotifyUser callers.
 */
using Caliburn.Micro;
using ZenriDex.Core;
using ZenriDex.Core.Commands.UI;
using ZenriDex.Core.Communication;
using ZenriDex.Core.Communication.Messages;
using ZenriDex.UI.Views;

namespace ZenriDex.UI.ViewModels
{
    class NotificationIconViewModel : ClosableScreen, INotifyUser
    {
        private readonly IMessageBus _bus;
        private readonly IWindowController _windowController;
        /// <summary>
        /// Starts true, and the constructor broadcasts that state.
        /// </summary>
        private bool _enabled = true;

        public NotificationIconViewModel(IMessageBus bus, IWindowController windowController)
        {
            _bus = bus;
            _windowController = windowController;
            // Publishes the initial state at construction, so listeners start in step with the
            // default.
            _bus.Publish(new EnableHookMessage(_enabled));
        }

        public bool Enabled
        {
            get => _enabled;
            set
            {
                _enabled = value; 
                NotifyOfPropertyChange(nameof(Enabled));
                // Publishes on every set, including one that repeats the current value.
                _bus.Publish(new EnableHookMessage(_enabled));
            }
        }

        public void ChangeRegions()
        {
            _windowController.Open(UIWindow.ChangeRegions);
        }

        public void Settings()
        {
            _windowController.Open(UIWindow.Settings);
        }

        public void Exit()
        {
            _bus.Publish(new ExitMessage());
        }

        public void ShowMessage(string title, string text, Severity severity)
        {
            // Needs the view to be attached and to be a NotificationIconView. The dispatcher call
            // lets any thread ask for a notification.
            var view = GetView() as NotificationIconView;
            view.Dispatcher.Invoke(() =>
            {
                var icon = view.TrayIcon.Content as H.NotifyIcon.TaskbarIcon;
                // The cast maps Severity to the tray library's icon enum by numeric value, so the
                // members of the two enums must line up.
                icon.ShowNotification(title, text, (H.NotifyIcon.Core.NotificationIcon)severity);
            });
        }
    }
}
