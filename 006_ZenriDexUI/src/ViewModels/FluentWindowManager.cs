using System.Windows;
using Caliburn.Micro;
using ZenriDex.UI.Controls;

namespace ZenriDex.UI.ViewModels
{
    /// <summary>
    /// Shows every window as a FluentWindow (a view that is not one is put into one), set up by its
    /// view model where that is an IConfigureWindow, and then by the context passed with it where that is one.
    /// </summary>
    public sealed class FluentWindowManager : WindowManager
    {
        protected override Window EnsureWindow(object model, object view, object context)
        {
            var window = view as FluentWindow ?? new FluentWindow { Content = view };
            (model as IConfigureWindow)?.Configure(window);
            (context as IConfigureWindow)?.Configure(window);
            return window;
        }
    }
}
