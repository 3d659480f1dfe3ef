// Stand-in for Caliburn.Micro's WPF platform (Caliburn.Micro.Platform), which NuGet does not serve
// here: View.Model. Setting it on a ContentControl shows the model's view there, bound to the model.
using System.Windows;
using System.Windows.Controls;

namespace Caliburn.Micro
{
    public static class View
    {
        public static readonly DependencyProperty ModelProperty = DependencyProperty.RegisterAttached(
            "Model", typeof(object), typeof(View), new PropertyMetadata(null, OnModelChanged));

        public static object GetModel(DependencyObject d) => d.GetValue(ModelProperty);

        public static void SetModel(DependencyObject d, object value) => d.SetValue(ModelProperty, value);

        private static void OnModelChanged(DependencyObject target, DependencyPropertyChangedEventArgs e)
        {
            UIElement view = null;
            if (e.NewValue != null)
            {
                view = ViewLocator.LocateForModel(e.NewValue, target, null);
                ViewModelBinder.Bind(e.NewValue, view, null);
            }

            ((ContentControl)target).Content = view;
        }
    }
}
