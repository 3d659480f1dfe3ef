/*
 * Code-behind for the demo settings view, whose only job is loading its XAML layout.
 */
using System.Windows;
using System.Windows.Controls;

namespace ZenriDex.UI.Components.Settings.Demo
{
    /// <summary>
    /// Interaction logic for DemoView.xaml
    /// </summary>
    public partial class DemoView : UserControl
    {
        #region Constructors

        /// <summary>
        /// Loads the XAML-defined content as the control is constructed.
        /// </summary>
        public DemoView() => InitializeComponent();

        #endregion
    }
}
