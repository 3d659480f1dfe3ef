/*
 * Lets the Escape key close the settings window: the key handler looks up this view's view model
 * and, if it implements IClose, asks it to close.
 */
using ZenriDex.UI.Controls;
using ZenriDex.UI.ViewModels;
using Caliburn.Micro;
using System.Windows;
using System.Windows.Input;

namespace ZenriDex.UI.Components.Settings
{
    public partial class SettingsView : FluentWindow
    {
        public SettingsView()
        {
            InitializeComponent();
        }

        private void OnPreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                if (ViewModelLocator.LocateForView(this) is IClose model)
                {
                    model.TryCloseAsync();
                }
            }
        }
    }
}
