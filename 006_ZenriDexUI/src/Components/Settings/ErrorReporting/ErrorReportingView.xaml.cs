/*
 * Code-behind for the error-reporting settings view, which does nothing beyond loading its XAML
 * layout.
 */
using System.Windows;
using System.Windows.Controls;

namespace ZenriDex.UI.Components.Settings.ErrorReporting
{
    /// <summary>
    /// Interaction logic for ErrorReportingView.xaml
    /// </summary>
    public partial class ErrorReportingView : UserControl
    {
        #region Constructors

        /// <summary>
        /// Builds the controls declared in XAML when the view is created.
        /// </summary>
        public ErrorReportingView() => InitializeComponent();

        #endregion
    }
}
