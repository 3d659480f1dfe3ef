/*
 * Read-only row for the recipe list. It pairs a recipe configuration with its registration flag
 * and the ingredient and trigger summaries built by its creator.
 */
using ZenriDex.Core.Settings;

namespace ZenriDex.UI.Components.Settings.Recipes.Index
{
    public class RecipeViewModel
    {
        public RecipeViewModel(RecipeConfiguration recipe, bool isRegistered, string ingredientSummary, string triggerSummary)
        {
            Recipe = recipe;
            IsRegistered = isRegistered;
            IngredientSummary = ingredientSummary;
            TriggerSummary = triggerSummary;
        }

        /// <summary>
        /// Read from the wrapped recipe; the list groups and sorts by this property.
        /// </summary>
        public string Name => Recipe.Name;
        public RecipeConfiguration Recipe { get; }
        public bool IsRegistered { get; }
        public string IngredientSummary { get; }
        public string TriggerSummary { get; }
    }
}
