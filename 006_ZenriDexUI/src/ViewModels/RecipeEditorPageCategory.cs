namespace ZenriDex.UI.ViewModels
{
    /// <summary>
    /// The kind of a page in the recipe editor's menu.
    /// </summary>
    public enum RecipeEditorPageCategory
    {
        Trigger,
        Ingredient,
        Feature
    }
}
