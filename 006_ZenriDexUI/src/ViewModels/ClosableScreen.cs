/*
 * Makes a screen's close request do nothing while its hosting window is a FluentWindow that is
 * already closing. Otherwise the request goes to the normal Caliburn close.
 */
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using Caliburn.Micro;
using ZenriDex.UI.Controls;

namespace ZenriDex.UI.ViewModels
{
    public abstract class ClosableScreen : Screen
    {
        public override async Task TryCloseAsync(bool? dialogResult = null)
        {
            if (GetView() is DependencyObject dependencyObject)
            {
                // The view may be read from a non-UI thread, so the window lookup runs on the
                // view's dispatcher.
                var windowIsClosing = dependencyObject.Dispatcher.Invoke(() =>
                {
                    var window = Window.GetWindow(dependencyObject);
                    return window is FluentWindow fluentWindow && fluentWindow.IsClosing;
                });
                if (windowIsClosing)
                {
                    return;
                }
            }
            await base.TryCloseAsync(dialogResult);
        }
    }
    
}
