/*
 * Hands the view's Grid element to its SetRegionViewModel the first time the data context becomes
 * one.
 */
using ZenriDex.UI.ViewModels;
using System.Windows;
using System.Windows.Controls;

namespace ZenriDex.UI.Views
{
    /// <summary>
    /// Interaction logic for SetRegionView.xaml
    /// </summary>
    public partial class SetRegionView : UserControl
    {
        public SetRegionView()
        {
            InitializeComponent();
            DataContextChanged += OnDataContextChanged;
        }

        private void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs args)
        {
            SetRegionsInViewModel();
        }

        private void SetRegionsInViewModel()
        {
            if (DataContext is SetRegionViewModel model)
            {
                // Unsubscribes after the first match, so the Grid is handed over once. Later data
                // context changes are ignored. A context of another type leaves the handler
                // listening.
                DataContextChanged -= OnDataContextChanged;
                model.Grid = Grid;
            }
        }
    }
}
