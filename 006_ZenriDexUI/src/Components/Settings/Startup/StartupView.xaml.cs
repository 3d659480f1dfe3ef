using System.Windows.Controls;

namespace ZenriDex.UI.Components.Settings.Startup
{
    /// <summary>
    /// Interaction logic for StartupView.xaml
    /// </summary>
    public partial class StartupView : UserControl
    {
        /// <summary>
        /// Code-behind only loads the XAML; bindings come from StartupViewModel.
        /// </summary>
        public StartupView()
        {
            InitializeComponent();
        }
    }
}
