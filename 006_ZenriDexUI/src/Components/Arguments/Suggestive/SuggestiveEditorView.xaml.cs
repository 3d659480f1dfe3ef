/*
 * Code-behind for the suggestive editor's view; InitializeComponent loads its markup.
 */
namespace ZenriDex.UI.Components.Arguments.Suggestive
{
    public partial class SuggestiveEditorView
    {
        public SuggestiveEditorView()
        {
            InitializeComponent();
        }
    }
}
