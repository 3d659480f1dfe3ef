// Stand-in for Caliburn.Micro's WPF platform (Caliburn.Micro.Platform), which NuGet does not serve
// here: Message.Attach in the form ZenriDex writes, the name of a method. A click on the button or
// menu item calls that method of its DataContext; a guard named Can plus the method's name (a bool
// property, or a method returning bool, read again when a property of that name changes) sets
// whether the element is enabled. This file also maps the XAML namespace.
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Markup;

[assembly: XmlnsDefinition("http://www.caliburnproject.org", "Caliburn.Micro")]

namespace Caliburn.Micro
{
    public static class Message
    {
        public static readonly DependencyProperty AttachProperty = DependencyProperty.RegisterAttached(
            "Attach", typeof(string), typeof(Message),
            new PropertyMetadata(null, (d, e) => AttachAction((FrameworkElement)d, (string)e.NewValue)));

        public static string GetAttach(DependencyObject d) => (string)d.GetValue(AttachProperty);

        public static void SetAttach(DependencyObject d, string value) => d.SetValue(AttachProperty, value);

        internal static void AttachAction(FrameworkElement element, string method)
        {
            var guard = "Can" + method;
            RoutedEventHandler click = (s, e) =>
                element.DataContext?.GetType().GetMethod(method, Type.EmptyTypes)?.Invoke(element.DataContext, null);
            if (element is MenuItem menuItem)
            {
                menuItem.Click += click;
            }
            else
            {
                ((ButtonBase)element).Click += click;
            }

            void UpdateGuard()
            {
                var target = element.DataContext;
                var property = target?.GetType().GetProperty(guard);
                var can = property != null
                    ? property.GetValue(target)
                    : target?.GetType().GetMethod(guard, Type.EmptyTypes)?.Invoke(target, null);
                if (can is bool enabled)
                {
                    element.IsEnabled = enabled;
                }
            }

            PropertyChangedEventHandler changed = (s, e) =>
            {
                if (string.IsNullOrEmpty(e.PropertyName) || e.PropertyName == guard)
                {
                    element.Dispatcher.BeginInvoke((Action)UpdateGuard);
                }
            };

            void Follow(object oldContext, object newContext)
            {
                if (oldContext is INotifyPropertyChanged oldModel)
                {
                    oldModel.PropertyChanged -= changed;
                }

                if (newContext is INotifyPropertyChanged newModel)
                {
                    newModel.PropertyChanged += changed;
                }

                UpdateGuard();
            }

            element.DataContextChanged += (s, e) => Follow(e.OldValue, e.NewValue);
            Follow(null, element.DataContext);
        }
    }
}
