/*
 * Code-behind for the shim details view; InitializeComponent loads its markup.
 */
namespace ZenriDex.UI.Components.Settings.Compatibility.Details
{
    public partial class DetailsView
    {
        public DetailsView()
        {
            InitializeComponent();
        }
    }
}
