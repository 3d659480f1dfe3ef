/*
 * Holds the editor page of one recipe ingredient. The base keeps the argument editors and the
 * recipe. The constructor fills the page's titles and icons from the command's localized
 * definition and keeps the ingredient configuration, the definition and the request on the page.
 */
using System.Collections.Generic;
using ZenriDex.Core.Commands;
using ZenriDex.Core.Settings;
using ZenriDex.UI.Components.Arguments;

namespace ZenriDex.UI.Components.Settings.Recipes.Editor.Ingredient
{
    /// <summary>
    /// Page for one ingredient: the editors of its command's arguments write into the request and
    /// the ingredient's parameters.
    /// </summary>
    internal sealed class IngredientViewModel : ArgumentContainerViewModelBase
    {
        public IngredientViewModel(
            IngredientConfiguration configuration,
            LocalizedCommandDefinition definition,
            CommandRequest request,
            ICollection<IArgumentEditorViewModel> arguments,
            RecipeConfiguration recipe) : base(arguments, recipe)
        {
            Configuration = configuration;
            Definition = definition;
            Request = request;
            // The page's name and its action's name are both the definition's display name, and
            // the description becomes the subtitle.
            DisplayName = definition.DisplayName;
            ActionDisplayName = definition.DisplayName;
            Subtitle = definition.Description;
            Icon = definition.Shared.LegacyIcon;
            SymbolIcon = definition.Shared.ModernIcon;
        }

        public IngredientConfiguration Configuration { get; }

        public LocalizedCommandDefinition Definition { get; }

        public CommandRequest Request { get; }
    }
}
