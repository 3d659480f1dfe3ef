// Stand-in for MahApps.Metro, which NuGet does not serve here: TreeHelper.FindChildren, every
// element of a type below an element in the logical tree, which holds a child as soon as it is added
// (before any layout).
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace MahApps.Metro.Controls
{
    public static class TreeHelper
    {
        public static IEnumerable<T> FindChildren<T>(this DependencyObject parent) where T : DependencyObject
        {
            foreach (var child in LogicalTreeHelper.GetChildren(parent).OfType<DependencyObject>())
            {
                if (child is T found)
                {
                    yield return found;
                }

                foreach (var below in child.FindChildren<T>())
                {
                    yield return below;
                }
            }
        }
    }
}
