using Caliburn.Micro;
using ZenriDex.UI.ViewModels;

namespace ZenriDex.UI.Components.Settings.Recipes.Editor
{
    /// <summary>
    /// A page of the recipe editor: its general page, or one of its ingredients or triggers.
    /// </summary>
    public interface ISettingsRecipePage : IScreen, IHaveIcon
    {
    }
}
