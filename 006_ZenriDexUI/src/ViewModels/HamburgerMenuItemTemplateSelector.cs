/*
 * Picks the hamburger menu item template by item type: one template for disabled group header
 * entries and one for regular icon items.
 */
using System.Windows;
using System.Windows.Controls;
using MahApps.Metro.Controls;

namespace ZenriDex.UI.ViewModels
{
    public class HamburgerMenuGroupHeaderItem : HamburgerMenuItem
    {
        public HamburgerMenuGroupHeaderItem()
        {
            // Disabled, so the menu cannot select the header.
            IsEnabled = false;
            Label = "Testing";
        }
    }

    
    public class HamburgerMenuItemTemplateSelector : DataTemplateSelector
    {
        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            var frameworkElement = container as FrameworkElement;
            if (item is HamburgerMenuGroupHeaderItem)
            {
                // FindResource searches from the container up through the resource tree and throws
                // if the key is not found.
                return frameworkElement.FindResource("HamburgerMenuItemGroupHeaderTemplate") as DataTemplate;
            }

            return frameworkElement.FindResource("HamburgerMenuIconItemTemplate") as DataTemplate;
        }
    }
}
