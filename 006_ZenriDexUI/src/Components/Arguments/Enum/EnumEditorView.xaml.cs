/*
 * Code-behind for the enum editor's view; InitializeComponent loads its markup.
 */
namespace ZenriDex.UI.Components.Arguments.Enum
{
    public partial class EnumEditorView
    {
        public EnumEditorView()
        {
            InitializeComponent();
        }
    }
}
