/*
 * Code-behind for the boolean editor's view; InitializeComponent loads its markup.
 */
namespace ZenriDex.UI.Components.Arguments.Boolean
{
    public partial class BooleanEditorView
    {
        public BooleanEditorView()
        {
            InitializeComponent();
        }
    }
}
