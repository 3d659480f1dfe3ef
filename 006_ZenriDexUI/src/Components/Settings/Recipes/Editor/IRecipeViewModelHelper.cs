using ZenriDex.Core.Recipes.Triggers;
using ZenriDex.Core.Settings;
using ZenriDex.Core.Settings.Triggers;
using ZenriDex.UI.Components.Settings.Recipes.Editor.Ingredient;
using ZenriDex.UI.Components.Settings.Recipes.Editor.Trigger;

namespace ZenriDex.UI.Components.Settings.Recipes.Editor
{
    /// <summary>
    /// Makes the pages of a recipe's ingredients and triggers, with an editor for each argument.
    /// </summary>
    internal interface IRecipeViewModelHelper
    {
        /// <summary>
        /// Null when the ingredient's command is not registered.
        /// </summary>
        IngredientViewModel CreateIngredientViewModel(IngredientConfiguration ingredient, RecipeConfiguration recipe);

        TriggerViewModel CreateTriggerViewModel(TriggerConfiguration configuration, TriggerDefinition definition, RecipeConfiguration recipe);
    }
}
