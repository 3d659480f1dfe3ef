using System.Windows;
using Caliburn.Micro;
using ZenriDex.UI.Controls;

namespace ZenriDex.UI.ViewModels
{
    /// <summary>
    /// Shows every window as a FluentWindow (a view that is not one is put into one), set up by its
    /// view model where that is an IConfigureWindow.
    /// </summary>
    public sealed class FluentWindowManager : WindowManager
    {
        protected override Window EnsureWindow(object model, object view)
        {
            var window = view as FluentWindow ?? new FluentWindow { Content = view };
            (model as IConfigureWindow)?.Configure(window);
            return window;
        }
    }
}
