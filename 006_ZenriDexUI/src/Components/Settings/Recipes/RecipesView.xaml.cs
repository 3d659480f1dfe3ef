using System.Windows.Controls;

namespace ZenriDex.UI.Components.Settings.Recipes
{
    /// <summary>
    /// Interaction logic for RecipesView.xaml
    /// </summary>
    public partial class RecipesView : UserControl
    {
        /// <summary>
        /// Code-behind only loads the XAML; the ContentControl shows whichever child screen is
        /// active.
        /// </summary>
        public RecipesView()
        {
            InitializeComponent();
        }
    }
}
