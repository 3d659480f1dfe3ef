/*
 * Page for one recipe trigger. It keeps the trigger's configuration and definition, and passes its
 * argument editors and the recipe to the shared argument-container base.
 */
using System.Collections.Generic;
using ZenriDex.UI.Components.Arguments;
using ZenriDex.Core.Recipes.Triggers;
using ZenriDex.Core.Settings;
using ZenriDex.Core.Settings.Triggers;
using Caliburn.Micro;


namespace ZenriDex.UI.Components.Settings.Recipes.Editor.Trigger
{
    internal sealed class TriggerViewModel : ArgumentContainerViewModelBase
    {
        public TriggerViewModel(
            TriggerConfiguration configuration,
            TriggerDefinition definition,
            ICollection<IArgumentEditorViewModel> arguments,
            RecipeConfiguration recipe) : base(arguments, recipe)
        {
            Configuration = configuration;
            Definition = definition;
            // The definition supplies both the page title and the action name, as well as both
            // icons, so it must not be null.
            DisplayName = Definition.DisplayName;
            ActionDisplayName = Definition.DisplayName;
            Icon = Definition.ModernIcon;
            SymbolIcon = Definition.SymbolIcon;
        }

        public TriggerConfiguration Configuration { get; }
        public TriggerDefinition Definition { get; }
    }
}
