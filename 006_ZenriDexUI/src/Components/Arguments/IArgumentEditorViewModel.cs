using System.ComponentModel;
using ZenriDex.Core.Commands;
using ZenriDex.UI.Components.Settings.Recipes.Editor;

namespace ZenriDex.UI.Components.Arguments
{
    /// <summary>
    /// The editor of one argument of an ingredient or trigger; a change of its value is raised.
    /// </summary>
    public interface IArgumentEditorViewModel : ISetting, INotifyPropertyChanged
    {
        ArgumentDefinition Definition { get; }

        object UntypedValue { get; }

        bool IsEnabled { get; set; }
    }
}
