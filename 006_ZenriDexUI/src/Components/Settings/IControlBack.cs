using System.ComponentModel;

namespace ZenriDex.UI.Components.Settings
{
    /// <summary>
    /// A page with pages of its own, which the window's back button leaves; CanGoBack is raised as
    /// it changes.
    /// </summary>
    public interface IControlBack : INotifyPropertyChanged
    {
        bool CanGoBack { get; }

        void GoBack();
    }
}
