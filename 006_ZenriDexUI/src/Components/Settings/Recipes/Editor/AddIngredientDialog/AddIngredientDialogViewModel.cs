using System.Linq;
using ZenriDex.Core.Commands;
using ZenriDex.UI.Helpers.Dialogs;

namespace ZenriDex.UI.Components.Settings.Recipes.Editor.AddIngredientDialog
{
    /// <summary>
    /// Chooses the command of a new ingredient among those a recipe can run.
    /// </summary>
    internal sealed class AddIngredientDialogViewModel : ChoiceDialogViewModel<LocalizedCommandDefinition>
    {
        public AddIngredientDialogViewModel(ICommandRegistry commandRegistry)
            : base(commandRegistry.Definitions.Where(c => c.Shared.IsRecipeCapable && !c.Shared.Disabled).ToList())
        {
        }
    }
}
