/*
 * Code-behind for the compatibility index view; construction only loads the layout described in
 * its XAML.
 */
using System.Windows;
using System.Windows.Controls;

namespace ZenriDex.UI.Components.Settings.Compatibility.Index
{
    /// <summary>
    /// Interaction logic for IndexView.xaml
    /// </summary>
    public partial class IndexView : UserControl
    {
        #region Constructors

        /// <summary>
        /// Without InitializeComponent the named XAML elements would not exist.
        /// </summary>
        public IndexView() => InitializeComponent();

        #endregion
    }
}
