// Stand-in for Caliburn.Micro's WPF platform (Caliburn.Micro.Platform), which NuGet does not serve
// here: the view locator and the view model locator. A view model's view is the type of its assembly
// named like it with "ViewModel" made "View" (ZenriDex.UI.ViewModels.SetRegionViewModel gives
// ZenriDex.UI.Views.SetRegionView); a view's model is its DataContext.
using System;
using System.Windows;
using System.Windows.Controls;

namespace Caliburn.Micro
{
    public static class ViewLocator
    {
        public static UIElement LocateForModel(object model, DependencyObject displayLocation, object context)
        {
            var type = model.GetType();
            var viewType = type.Assembly.GetType(type.FullName.Split('`')[0].Replace("ViewModel", "View"));
            return viewType == null
                ? new TextBlock { Text = $"Cannot find view for {type}." }
                : (UIElement)Activator.CreateInstance(viewType);
        }
    }

    public static class ViewModelLocator
    {
        public static object LocateForView(object view) => (view as FrameworkElement)?.DataContext;
    }
}
