/*
 * Code-behind for the hotkey dialog's view; InitializeComponent loads its markup.
 */
namespace ZenriDex.UI.Components.Settings.Recipes.Editor.HotkeyDialog
{
    public partial class HotkeyDialogView
    {
        public HotkeyDialogView()
        {
            InitializeComponent();
        }
    }
}
