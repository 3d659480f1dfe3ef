/*
 * Code-behind for the multiple-selection view; InitializeComponent loads its markup.
 */
namespace ZenriDex.UI.Components.Arguments.MultipleSelection
{
    public partial class MultipleSelectionView
    {
        public MultipleSelectionView()
        {
            InitializeComponent();
        }
    }
}
