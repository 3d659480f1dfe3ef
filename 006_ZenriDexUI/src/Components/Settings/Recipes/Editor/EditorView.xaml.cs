/*
 * Code-behind for the recipe editor control; it only loads its XAML layout.
 */
using System.Windows;
using System.Windows.Controls;

namespace ZenriDex.UI.Components.Settings.Recipes.Editor
{
    public partial class EditorView : UserControl
    {
        public EditorView()
        {
            InitializeComponent();
        }
    }
}
