using ZenriDex.UI.Controls;

namespace ZenriDex.UI.ViewModels
{
    /// <summary>
    /// A view model that sets up the window it is shown in (size, placement) before the window shows.
    /// </summary>
    public interface IConfigureWindow
    {
        void Configure(FluentWindow window);
    }
}
