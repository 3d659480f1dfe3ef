/*
 * Code-behind for the text editor's view; InitializeComponent loads its markup.
 */
namespace ZenriDex.UI.Components.Arguments.Text
{
    public partial class TextEditorView
    {
        public TextEditorView()
        {
            InitializeComponent();
        }
    }
}
