/*
 * Reuses the generic choice dialog view unchanged.
 */
using ZenriDex.UI.Helpers.Dialogs;

namespace ZenriDex.UI.Components.Settings.Recipes.Editor.AddIngredientDialog
{
    public class AddIngredientDialogView : ChoiceDialogView
    {
    }
}
