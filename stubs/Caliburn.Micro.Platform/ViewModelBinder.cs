// Stand-in for Caliburn.Micro's WPF platform (Caliburn.Micro.Platform), which NuGet does not serve
// here: binds a view to its view model. The view's DataContext becomes the model, the view is attached
// to a model that is IViewAware, and each named element of the view (not those inside a nested
// UserControl, which is a view of its own) is bound by its name: a button or menu item to the method
// of that name (with its Can... guard), a TextBlock's or TextBox's text, an ItemsControl's items and
// a ContentControl's View.Model to the property of that name.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;

namespace Caliburn.Micro
{
    public static class ViewModelBinder
    {
        static ViewModelBinder()
        {
            // Caliburn's bootstrapper sets the WPF platform; without one, the first binding does.
            if (PlatformProvider.Current is DefaultPlatformProvider)
            {
                PlatformProvider.Current = new XamlPlatformProvider();
            }
        }

        public static void Bind(object viewModel, DependencyObject view, object context)
        {
            if (view is FrameworkElement element)
            {
                element.DataContext = viewModel;
                foreach (var named in NamedElements(element).ToList())
                {
                    BindByName(named, viewModel.GetType());
                }
            }

            (viewModel as IViewAware)?.AttachView(view, context);
        }

        private static IEnumerable<FrameworkElement> NamedElements(DependencyObject parent)
        {
            foreach (var child in LogicalTreeHelper.GetChildren(parent).OfType<FrameworkElement>())
            {
                if (!string.IsNullOrEmpty(child.Name))
                {
                    yield return child;
                }

                if (!(child is UserControl))
                {
                    foreach (var named in NamedElements(child))
                    {
                        yield return named;
                    }
                }
            }
        }

        private static void BindByName(FrameworkElement element, Type modelType)
        {
            if (element is ButtonBase || element is MenuItem)
            {
                if (modelType.GetMethod(element.Name, Type.EmptyTypes) != null)
                {
                    Message.AttachAction(element, element.Name);
                }

                return;
            }

            if (modelType.GetProperty(element.Name)?.CanRead != true)
            {
                return;
            }

            var property = element is TextBox ? TextBox.TextProperty
                : element is TextBlock ? TextBlock.TextProperty
                : element is ItemsControl ? ItemsControl.ItemsSourceProperty
                : element is ContentControl && !(element is UserControl) ? View.ModelProperty
                : null;
            if (property != null && element.ReadLocalValue(property) == DependencyProperty.UnsetValue)
            {
                element.SetBinding(property, new Binding(element.Name)
                {
                    Mode = element is TextBox ? BindingMode.TwoWay : BindingMode.OneWay,
                    UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged
                });
            }
        }
    }
}
