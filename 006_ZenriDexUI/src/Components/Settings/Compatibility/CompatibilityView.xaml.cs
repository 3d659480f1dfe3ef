/*
 * Code-behind for the compatibility settings view; its only behaviour is loading the layout
 * declared in the matching XAML.
 */
using System.Windows;
using System.Windows.Controls;

namespace ZenriDex.UI.Components.Settings.Compatibility
{
    /// <summary>
    /// Interaction logic for CompatibilityView.xaml
    /// </summary>
    public partial class CompatibilityView : UserControl
    {
        #region Constructors

        /// <summary>
        /// InitializeComponent builds the element tree from the XAML, so the control stays empty
        /// without it.
        /// </summary>
        public CompatibilityView() => InitializeComponent();

        #endregion
    }
}
