namespace ZenriDex.UI.Helpers.Dialogs
{
    /// <summary>
    /// The list of a choice dialog, shown by the views of the dialogs that are one.
    /// </summary>
    public partial class ChoiceDialogView
    {
        public ChoiceDialogView()
        {
            InitializeComponent();
        }
    }
}
