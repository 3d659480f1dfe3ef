/*
 * Code-behind for the language settings view; it just builds the layout defined in XAML.
 */
using System.Windows;
using System.Windows.Controls;

namespace ZenriDex.UI.Components.Settings.Language
{
    /// <summary>
    /// Interaction logic for LanguageView.xaml
    /// </summary>
    public partial class LanguageView : UserControl
    {
        #region Constructors

        /// <summary>
        /// Creates the XAML-declared elements when the view is instantiated.
        /// </summary>
        public LanguageView() => InitializeComponent();

        #endregion
    }
}
