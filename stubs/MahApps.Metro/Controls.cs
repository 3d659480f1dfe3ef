// Stand-in for MahApps.Metro, which NuGet does not serve here: the controls ZenriDex names, as plain
// WPF controls with the members it uses. The hamburger menu is a list of its items (a label, an icon,
// whether it can be chosen) with the chosen one as SelectedItem; the transitioning content control
// shows its content without a transition; the toggle switch is a check box that shows OnLabel or
// OffLabel. This file also maps the XAML namespace.
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;

[assembly: XmlnsDefinition("http://metro.mahapps.com/winfx/xaml/controls", "MahApps.Metro.Controls")]

namespace MahApps.Metro.Controls
{
    public class HamburgerMenu : ListBox
    {
    }

    public class HamburgerMenuItem
    {
        public string Label { get; set; }

        public bool IsEnabled { get; set; } = true;
    }

    public class HamburgerMenuIconItem : HamburgerMenuItem
    {
        public object Icon { get; set; }
    }

    public class HamburgerMenuItemCollection : ObservableCollection<HamburgerMenuItem>
    {
    }

    public class TransitioningContentControl : ContentControl
    {
    }

    public class ToggleSwitch : CheckBox
    {
        public static readonly DependencyProperty OnLabelProperty = DependencyProperty.Register(
            nameof(OnLabel), typeof(object), typeof(ToggleSwitch), new PropertyMetadata(null, LabelChanged));

        public static readonly DependencyProperty OffLabelProperty = DependencyProperty.Register(
            nameof(OffLabel), typeof(object), typeof(ToggleSwitch), new PropertyMetadata(null, LabelChanged));

        public object OnLabel
        {
            get => GetValue(OnLabelProperty);
            set => SetValue(OnLabelProperty, value);
        }

        public object OffLabel
        {
            get => GetValue(OffLabelProperty);
            set => SetValue(OffLabelProperty, value);
        }

        protected override void OnChecked(RoutedEventArgs e)
        {
            base.OnChecked(e);
            Content = OnLabel;
        }

        protected override void OnUnchecked(RoutedEventArgs e)
        {
            base.OnUnchecked(e);
            Content = OffLabel;
        }

        private static void LabelChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var toggle = (ToggleSwitch)d;
            toggle.Content = toggle.IsChecked == true ? toggle.OnLabel : toggle.OffLabel;
        }
    }
}
