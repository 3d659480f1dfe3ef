/*
 * Code-behind for the recipe list. A mouse button event on the list passes the selected recipe to
 * the view model's ShowDetails. A collection-view filter keeps only the recipes whose name
 * contains the view model's filter text, ignoring case under the current culture.
 */
using System.Windows;
using System.Windows.Controls;
using System.Globalization;
using System.Windows.Data;

namespace ZenriDex.UI.Components.Settings.Recipes.Index
{
    /// <summary>
    /// Interaction logic for IndexView.xaml
    /// </summary>
    public partial class IndexView : UserControl
    {
        public IndexView()
        {
            InitializeComponent();
        }
        
        private void OpenRecipe(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // Only acts when the selected item is a RecipeViewModel, so an empty selection does
            // nothing.
            if (((ListBox)sender).SelectedItem is RecipeViewModel recipe)
                (DataContext as IndexViewModel).ShowDetails(recipe);
        }

        private void FilterChanged(object sender, FilterEventArgs e)
        {
            var vm = DataContext as IndexViewModel;
            var recipe = e.Item as RecipeViewModel;
            // Trimming lets a filter of " sou " still match a recipe named "Soup".
            var filter = vm.Filter.Trim();

            if (string.IsNullOrWhiteSpace(filter))
            {
                e.Accepted = true;
            }
            else if (CultureInfo.CurrentCulture.CompareInfo.IndexOf(recipe.Name, filter, CompareOptions.IgnoreCase) >= 0)
            {
                e.Accepted = true;
            }
            else
            {
                e.Accepted = false;
            }
        }
    }
}
