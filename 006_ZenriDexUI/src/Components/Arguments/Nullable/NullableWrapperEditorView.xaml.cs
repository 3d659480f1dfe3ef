/*
 * Code-behind for the nullable wrapper's view; InitializeComponent loads its markup.
 */
namespace ZenriDex.UI.Components.Arguments.Nullable
{
    public partial class NullableWrapperEditorView
    {
        public NullableWrapperEditorView()
        {
            InitializeComponent();
        }
    }
}
