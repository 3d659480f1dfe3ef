/*
 * Offers every registered trigger kind as a choice, and the dialog closes with the chosen one.
 */
using System.Linq;
using ZenriDex.Core.Recipes.Triggers;
using ZenriDex.UI.Helpers.Dialogs;

namespace ZenriDex.UI.Components.Settings.Recipes.Editor.AddTriggerDialog
{
    /// <summary>
    /// Chooses the kind of a new trigger.
    /// </summary>
    internal sealed class AddTriggerDialogViewModel : ChoiceDialogViewModel<TriggerDefinition>
    {
        /// <summary>
        /// ToList copies the definitions once, when the dialog is made, so the choices stay fixed
        /// while it is open.
        /// </summary>
        public AddTriggerDialogViewModel(ITriggerRegistry triggerRegistry)
            : base(triggerRegistry.Definitions.ToList())
        {
        }
    }
}
