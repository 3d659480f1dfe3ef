using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;

namespace ZenriDex.UI.ViewModels
{
    /// <summary>
    /// Searches the element tree: down the visual tree for a child, up the visual (or else logical)
    /// tree for parents.
    /// </summary>
    public static class VisualTreeHelper2
    {
        /// <summary>
        /// The first element of type T below the given one, depth first; null if there is none.
        /// </summary>
        public static T FindChild<T>(DependencyObject parent) where T : DependencyObject
        {
            for (var i = 0; i < VisualTreeHelper.GetChildrenCount(parent); i++)
            {
                var child = VisualTreeHelper.GetChild(parent, i);
                var found = child as T ?? FindChild<T>(child);
                if (found != null)
                {
                    return found;
                }
            }

            return null;
        }

        /// <summary>
        /// Every element of type T above the given one, nearest first.
        /// </summary>
        public static IEnumerable<T> FindParents<T>(DependencyObject child) where T : DependencyObject
        {
            var parent = Parent(child);
            while (parent != null)
            {
                if (parent is T found)
                {
                    yield return found;
                }

                parent = Parent(parent);
            }
        }

        private static DependencyObject Parent(DependencyObject child) =>
            (child is Visual ? VisualTreeHelper.GetParent(child) : null) ?? LogicalTreeHelper.GetParent(child);
    }
}
