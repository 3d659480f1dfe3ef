/*
 * Creates recipe editors. It receives the command and trigger registries, the dialog manager, the
 * configuration manager and the page helper once. It then passes them, together with each recipe
 * configuration, to a new EditorViewModel, so callers need to supply only the recipe.
 */
using ZenriDex.Core.Commands;
using ZenriDex.Core.Recipes.Triggers;
using ZenriDex.Core.Settings;
using ZenriDex.Core.Settings.Triggers;
using ZenriDex.UI.Components.Arguments;
using ZenriDex.UI.Components.Arguments.Boolean;
using ZenriDex.UI.Components.Arguments.Enum;
using ZenriDex.UI.Components.Arguments.File;
using ZenriDex.UI.Components.Arguments.Hotkey;
using ZenriDex.UI.Components.Arguments.Int;
using ZenriDex.UI.Components.Arguments.MultipleSelection;
using ZenriDex.UI.Components.Arguments.Nullable;
using ZenriDex.UI.Components.Arguments.Suggestive;
using ZenriDex.UI.Components.Arguments.Text;
using ZenriDex.UI.Components.Arguments.Window;
using ZenriDex.UI.Components.Arguments.VirtualDesktop;
using ZenriDex.UI.Components.Settings.Recipes.Editor.Ingredient;
using ZenriDex.UI.Components.Settings.Recipes.Editor.Trigger;
using ZenriDex.UI.Helpers;
using ZenriDex.UI.Helpers.Dialogs;
using ZenriDex.UI.ViewModels;
using Caliburn.Micro;

using LocalizedCommandDefinition = ZenriDex.Core.Commands.LocalizedCommandDefinition;

namespace ZenriDex.UI.Components.Settings.Recipes.Editor
{
    internal sealed class EditorViewModelFactory
    {
        private readonly ICommandRegistry _commandRegistry;
        private readonly ITriggerRegistry _triggerRegistry;
        private readonly IDialogManager _dialogManager;
        private readonly IConfigurationManager _configurationManager;
        private readonly IRecipeViewModelHelper _recipeHelper;

        public EditorViewModelFactory(
            ICommandRegistry commandRegistry,
            ITriggerRegistry triggerRegistry,
            IDialogManager dialogManager,
            IConfigurationManager configurationManager,
            IRecipeViewModelHelper recipeHelper)
        {
            _commandRegistry = commandRegistry;
            _triggerRegistry = triggerRegistry;
            _dialogManager = dialogManager;
            _configurationManager = configurationManager;
            _recipeHelper = recipeHelper;
        }

        public EditorViewModel Create(RecipeConfiguration configuration)
        {
            // Each call returns a new editor. Editors from one factory share its services but not
            // their own state. The arguments follow the editor's constructor order, which differs
            // from this factory's constructor order.
            return new EditorViewModel(
                configuration,
                _commandRegistry,
                _dialogManager,
                _configurationManager,
                _triggerRegistry,
                _recipeHelper
            );
        }
    }
}
