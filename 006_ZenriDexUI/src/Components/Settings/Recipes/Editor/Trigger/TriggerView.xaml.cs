/*
 * Code-behind for the trigger page, which only loads its XAML content.
 */
using System.Windows;
using System.Windows.Controls;

namespace ZenriDex.UI.Components.Settings.Recipes.Editor.Trigger
{
    public partial class TriggerView : UserControl
    {
        public TriggerView()
        {
            InitializeComponent();
        }
    }
}
