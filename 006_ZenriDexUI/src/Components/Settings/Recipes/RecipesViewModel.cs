/*
 * Conducts the recipes settings page, keeping one screen active at a time: either the recipe index
 * or an editor for a single recipe. The index is given this object as its parent. ShowDetails
 * builds an editor through the factory and activates it. GoBack returns to the index only after
 * the active screen agrees to deactivate. Every activation refreshes CanGoBack, which is true only
 * while an editor is active.
 */
using System;
using System.Linq.Expressions;
using System.Threading;
using System.Threading.Tasks;
using MahApps.Metro.IconPacks;
using ZenriDex.Core;
using ZenriDex.UI.Components.Settings.Recipes.Editor;
using ZenriDex.UI.Components.Settings.Recipes.Index;
using ZenriDex.UI.Helpers;
using ZenriDex.Core.Settings;
using System.Windows;

namespace ZenriDex.UI.Components.Settings.Recipes
{
    // Bootstrapped
    #pragma warning disable CA1812
    internal sealed class RecipesViewModel : Caliburn.Micro.Conductor<Caliburn.Micro.IScreen>.Collection.OneActive, ISettingsPage, IGuardDeactivate, IControlBack
    {
        private readonly IndexViewModel _indexViewModel;
        private readonly EditorViewModelFactory _editorFactory;

        public RecipesViewModel(IndexViewModel indexViewModel, EditorViewModelFactory editorFactory)
        {
            _indexViewModel = indexViewModel;
            _editorFactory = editorFactory;

            _indexViewModel.ParentViewModel = this;

            DisplayName = IndexStrings.DisplayName;

            ActivateItemAsync(_indexViewModel);
        }

        public PackIconModernKind Icon { get; } = PackIconModernKind.ListBox;

        public Symbol SymbolIcon { get; } = Symbol.List;

        public bool CanGoBack => ActiveItem is EditorViewModel;

        public Expression<Func<Configuration, object>> ConfigurationPath => c => c.Recipes;

        public EditorViewModel ShowDetails(RecipeConfiguration recipe)
        {
            var vm = _editorFactory.Create(recipe);
            ActivateItemAsync(vm);
            return vm;
        }

        public void CanDeactivate(Action<bool> callback)
        {
            // When the active screen is not an IGuardDeactivate, such as the index, deactivation
            // is allowed at once.
            if (ActiveItem is IGuardDeactivate guardable)
            {
                guardable.CanDeactivate(callback);
                return;
            }

            callback(true);
        }

        public override async Task ActivateItemAsync(Caliburn.Micro.IScreen item, CancellationToken cancellationToken = default)
        {
            await base.ActivateItemAsync(item, cancellationToken);
            // Raised after the base activation completes, so CanGoBack is read against the new
            // ActiveItem.
            NotifyOfPropertyChange(nameof(CanGoBack));
        }

        public void GoBack()
        {
            CanDeactivate(canDeactivate =>
            {
                // A false answer from the guard leaves the current editor active.
                if (canDeactivate)
                {
                    ActivateItemAsync(_indexViewModel);
                }
            });
        }

        protected override async Task OnActivateAsync(CancellationToken cancellationToken)
        {
            await base.OnActivateAsync(cancellationToken);
            // Each time the page is activated the index becomes the active item, so returning to
            // the page shows the list rather than an editor opened earlier.
            await ActivateItemAsync(_indexViewModel, cancellationToken);
        }
    }
    #pragma warning restore CA1812
}
