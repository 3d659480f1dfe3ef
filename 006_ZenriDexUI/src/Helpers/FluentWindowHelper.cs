using System.Windows;

namespace ZenriDex.UI.Helpers
{
    public class FluentWindowHelper
    {
        /// <summary>
        /// Any change of the value runs OnEnableAcrylicChanged, not only the first time it is set; only true
        /// makes the window transparent.
        /// </summary>
        public static readonly DependencyProperty EnableAcrylicProperty =
            DependencyProperty.RegisterAttached("EnableAcrylic", typeof(bool), typeof(FluentWindowHelper), new PropertyMetadata(false, OnEnableAcrylicChanged));

        public static void SetEnableAcrylic(DependencyObject element, bool value)
        {
            element.SetValue(EnableAcrylicProperty, value);
        }

        public static bool GetEnableAcrylic(DependencyObject element)
        {
            return (bool)element.GetValue(EnableAcrylicProperty);
        }

        private static void OnEnableAcrylicChanged(DependencyObject dependencyObject,
            DependencyPropertyChangedEventArgs dependencyPropertyChangedEventArgs)
        {
            // Only windows are handled, and only when the effect is turned on; anything else is
            // ignored.
            if (!(dependencyObject is Window window) ||
                !(dependencyPropertyChangedEventArgs.NewValue is true)) return;
            window.AllowsTransparency = true; //如果没有这个会导致对话框显示异常 Dialog Shows Abnormal
            // Each change to true adds one more handler, and the value is read again at load
            // time, so setting false later still blocks the effect.
            window.Loaded += WindowOnLoaded;
        }

        private static void WindowOnLoaded(object sender, RoutedEventArgs routedEventArgs)
        {
            if (GetEnableAcrylic(sender as DependencyObject))
            {
                AcrylicHelper.EnableAcrylic(sender as Window);
            }
        }
    }
}
