/*
 * Defines a UserControl that holds a second control in its Dialog property, plus a Thickness for
 * the overlay's clickable border. Both are dependency properties, so styles and bindings can set
 * them. DialogControl is an empty ContentControl subclass.
 */
using System.Windows;
using System.Windows.Controls;

namespace ZenriDex.UI.Controls
{
    public class DialogContainer : UserControl
    {
        static DialogContainer()
        {
            // The template, showing Dialog over the content, is in Themes/Generic.xaml.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(DialogContainer), new FrameworkPropertyMetadata(typeof(DialogContainer)));
        }

        /// <summary>
        /// Registered without metadata, so Dialog starts as null and no change callback runs.
        /// </summary>
        public static readonly DependencyProperty DialogProperty = DependencyProperty.Register(
            "Dialog", typeof(Control), typeof(DialogContainer));

        public Control Dialog
        {
            get => (Control) GetValue(DialogProperty);
            set => SetValue(DialogProperty, value);
        }

        public static readonly DependencyProperty OverlayClickableBorderThicknessProperty = DependencyProperty.Register(
            "OverlayClickableBorderThickness", typeof(Thickness), typeof(DialogContainer));

        public Thickness OverlayClickableBorderThickness
        {
            get => (Thickness) GetValue(OverlayClickableBorderThicknessProperty);
            set => SetValue(OverlayClickableBorderThicknessProperty, value);
        }
    }

    /// <summary>
    /// Adds no members and does not override DefaultStyleKey, so it keeps ContentControl's theme
    /// style.
    /// </summary>
    public class DialogControl : ContentControl
    {
    }
}
