using H.NotifyIcon;

namespace ZenriDex.UI.Views
{
    /// <summary>
    /// The tray icon and its menu; the icon shows without a window to hold it.
    /// </summary>
    public partial class NotificationIconView
    {
        public NotificationIconView()
        {
            InitializeComponent();
            ((TaskbarIcon)TrayIcon.Content).ForceCreate();
        }
    }
}
