/*
 * Code-behind for the file editor's view; InitializeComponent loads its markup.
 */
namespace ZenriDex.UI.Components.Arguments.File
{
    public partial class FileEditorView
    {
        public FileEditorView()
        {
            InitializeComponent();
        }
    }
}
