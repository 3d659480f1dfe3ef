namespace ZenriDex.UI.Components.Arguments.ArgumentEditor
{
    /// <summary>
    /// An argument's title, description and notices around its editor, which is the data context.
    /// </summary>
    public partial class ArgumentEditor
    {
        public ArgumentEditor()
        {
            InitializeComponent();
        }
    }
}
