/*
 * Code-behind for the confirm dialog's view; InitializeComponent loads its markup.
 */
namespace ZenriDex.UI.Components.Dialogs.Confirm
{
    public partial class ConfirmDialogView
    {
        public ConfirmDialogView()
        {
            InitializeComponent();
        }
    }
}
