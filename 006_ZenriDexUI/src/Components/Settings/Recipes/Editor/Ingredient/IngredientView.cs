using ZenriDex.UI.Components.Settings.Recipes.Editor.Trigger;

namespace ZenriDex.UI.Components.Settings.Recipes.Editor.Ingredient
{
    /// <summary>
    /// An ingredient's page shows its argument editors as a trigger's page does.
    /// </summary>
    public class IngredientView : TriggerView
    {
    }
}
