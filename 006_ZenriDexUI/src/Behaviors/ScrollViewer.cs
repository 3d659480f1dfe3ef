using System.Windows;
using System.Windows.Controls;

namespace ZenriDex.UI.Behaviors
{
    /// <summary>
    /// ShowVerticalScrollbarWhenNeeded: a scroll viewer with it set shows its vertical scroll bar only
    /// while its content is taller than it.
    /// </summary>
    public static class ScrollViewer
    {
        public static readonly DependencyProperty ShowVerticalScrollbarWhenNeededProperty = DependencyProperty.RegisterAttached(
            "ShowVerticalScrollbarWhenNeeded", typeof(bool), typeof(ScrollViewer), new PropertyMetadata(false, (d, e) =>
                ((System.Windows.Controls.ScrollViewer)d).VerticalScrollBarVisibility =
                (bool)e.NewValue ? ScrollBarVisibility.Auto : ScrollBarVisibility.Visible));

        public static bool GetShowVerticalScrollbarWhenNeeded(DependencyObject d) => (bool)d.GetValue(ShowVerticalScrollbarWhenNeededProperty);

        public static void SetShowVerticalScrollbarWhenNeeded(DependencyObject d, bool value) => d.SetValue(ShowVerticalScrollbarWhenNeededProperty, value);
    }
}
