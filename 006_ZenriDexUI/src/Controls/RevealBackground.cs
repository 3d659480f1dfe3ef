/*
 * Content control that carries a BorderColor dependency property. The constructor sets Black as a
 * local value, which overrides the registered Brown default and, by WPF value precedence, style
 * setters too.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace ZenriDex.UI.Controls
{
    public class RevealBackground : ContentControl
    {
        public static readonly DependencyProperty BorderColorProperty =
            DependencyProperty.Register("BorderColor",
            typeof(Color), typeof(RevealBackground),
            new PropertyMetadata(Colors.Brown));

        public RevealBackground()
        {
            BorderColor = Colors.Black;
        }

        public Color BorderColor
        {
            get { return (Color)GetValue(BorderColorProperty); }
            set { SetValue(BorderColorProperty, value); }
        }
    }
}
