/*
 * Code-behind for the recipe's general page view; InitializeComponent loads its markup.
 */
namespace ZenriDex.UI.Components.Settings.Recipes.Editor.General
{
    public partial class GeneralView
    {
        public GeneralView()
        {
            InitializeComponent();
        }
    }
}
