/*
 * Code-behind for the hotkey editor's view; InitializeComponent loads its markup.
 */
namespace ZenriDex.UI.Components.Arguments.Hotkey
{
    public partial class HotkeyEditorView
    {
        public HotkeyEditorView()
        {
            InitializeComponent();
        }
    }
}
