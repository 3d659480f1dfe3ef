/*
 * Edits a file path as a string. Browse opens an open-file dialog that starts from the current
 * path.
 */
using Microsoft.Win32;
using ZenriDex.Core.Commands;
using ZenriDex.UI.ViewModels;

namespace ZenriDex.UI.Components.Arguments.File
{
    /// <summary>
    /// The path of a file, typed or chosen.
    /// </summary>
    internal sealed class FileEditorViewModel : ArgumentEditorViewModel<FileArgumentDefinition, string>
    {
        public FileEditorViewModel(FileArgumentDefinition definition, PropertyReference<string> reference) : base(definition, reference)
        {
        }

        public void Browse()
        {
            var dlg = new OpenFileDialog { Title = Definition.Title, FileName = Value };
            // ShowDialog returns a nullable bool, so only an explicit true replaces the value;
            // cancelling leaves the path as it was.
            if (dlg.ShowDialog() == true)
            {
                Value = dlg.FileName;
            }
        }
    }
}
