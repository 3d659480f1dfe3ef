/*
 * Edits one stored recipe as a working copy held in Recipe and writes it back through the
 * configuration manager. The constructor adds a general pane, then one pane for each ingredient
 * and each trigger, and subscribes to their property changes. Most of those changes set CanSave; a
 * change to Enabled is instead written straight to the stored recipe. Save, Delete and
 * EnableRecipe find the stored entry by _originalRecipeName, which Save moves to the new name
 * after each write. CanDeactivate asks before leaving with unsaved edits, and Clone reuses it with
 * _shouldSaveChangesOnKeep set so that keeping the edits saves them and then closes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using ZenriDex.Core.Commands;
using ZenriDex.Core.Recipes.Triggers;
using ZenriDex.Core.Settings;
using ZenriDex.Core.Settings.Triggers;
using ZenriDex.UI.Components.Dialogs.Confirm;
using ZenriDex.UI.Components.Settings.Recipes.Editor.AddIngredientDialog;
using ZenriDex.UI.Components.Settings.Recipes.Editor.AddTriggerDialog;
using ZenriDex.UI.Components.Settings.Recipes.Editor.General;
using ZenriDex.UI.Components.Settings.Recipes.Editor.Ingredient;
using ZenriDex.UI.Components.Settings.Recipes.Editor.Trigger;
using ZenriDex.UI.Helpers;
using ZenriDex.UI.Helpers.Dialogs;
using ZenriDex.UI.ViewModels;


namespace ZenriDex.UI.Components.Settings.Recipes.Editor
{
    internal sealed class EditorViewModel : HamburgerMenuConductor<ISettingsRecipePage>, IGuardDeactivate
    {
        private readonly ICommandRegistry _commandRegistry;
        private readonly IDialogManager _dialogManager;
        private readonly IConfigurationManager _configurationManager;
        private readonly ITriggerRegistry _triggerRegistry;
        private readonly IRecipeViewModelHelper _recipeHelper;
        private readonly GeneralViewModel _generalViewModel;

        /// <summary>
        /// True while the working copy holds edits not yet written. Pane changes, adds and removes
        /// set it; Save and Delete clear it; CanDeactivate reads it.
        /// </summary>
        private bool _canSave;
        /// <summary>
        /// Set only while Clone waits for the leave prompt. It makes CanDeactivate save and close,
        /// rather than stay open, when the user keeps the edits.
        /// </summary>
        private bool _shouldSaveChangesOnKeep;
        /// <summary>
        /// Name of the stored entry. It lags behind Recipe.Name after a rename until the next Save.
        /// </summary>
        private string _originalRecipeName;

        public EditorViewModel(
            RecipeConfiguration configuration,
            ICommandRegistry commandRegistry,
            IDialogManager dialogManager,
            IConfigurationManager configurationManager,
            ITriggerRegistry triggerRegistry,
            IRecipeViewModelHelper recipeHelper) : base(new ISettingsRecipePage[0])
        {
            // Taken before any edit, since the general pane may rename Recipe while Save and
            // Delete still need the stored entry.
            _originalRecipeName = configuration.Name;
            Recipe = ObjectCopier.Clone(configuration);

            _commandRegistry = commandRegistry;
            _dialogManager = dialogManager;
            _configurationManager = configurationManager;
            _triggerRegistry = triggerRegistry;
            _recipeHelper = recipeHelper;

            _generalViewModel = new GeneralViewModel(Recipe);
            // The general pane's changes mark the recipe as changed, and its clone request runs
            // Clone.
            _generalViewModel.PropertyChanged += ChildPropertyChanged;
            _generalViewModel.OnClone += Clone;

            // Only commands flagged as recipe capable are offered.
            AvailableCommands = commandRegistry.Definitions.Where(c => c.Shared.IsRecipeCapable).ToList();

            // The general pane comes first, ahead of the ingredient and trigger panes, and is the
            // pane Remove falls back to.
            Panes.Add(_generalViewModel);

            // An ingredient whose command is not registered gets no pane, because
            // AddIngredientViewModel returns null for it.
            foreach (var ingredient in Recipe.Ingredients)
            {
                AddIngredientViewModel(ingredient);
            }

            // Stored triggers use the overload that looks up their definition, so they are not
            // added to Recipe.Triggers a second time.
            foreach (var trigger in Recipe.Triggers)
            {
                AddTriggerViewModel(trigger);
            }
        }

        public RecipeConfiguration Recipe { get; internal set; }
        public ICollection<LocalizedCommandDefinition> AvailableCommands { get; }
        /// <summary>
        /// Only ingredient and trigger panes can be removed; the general pane cannot.
        /// </summary>
        public bool CanRemove => ActiveScreen is IngredientViewModel || ActiveScreen is TriggerViewModel;

        public bool CanSave
        {
            get => _canSave;
            private set
            {
                // Equal values return early, so a notification is raised only on a real change.
                if (value == CanSave)
                {
                    return;
                }

                _canSave = value;
                NotifyOfPropertyChange(nameof(CanSave));
            }
        }

        public override void OnScreenActivated(ISettingsRecipePage screen)
        {
            base.OnScreenActivated(screen);
            // CanRemove depends on the active pane, so it is announced again each time the active
            // pane changes.
            NotifyOfPropertyChange(nameof(CanRemove));
        }

        public async void AddIngredient()
        {
            var dialog = new AddIngredientDialogViewModel(_commandRegistry);

            try
            {
                // A null result means no choice was made. A TaskCanceledException from the dialog
                // is caught below and also leaves the recipe unchanged.
                var definition = await _dialogManager.ShowDialog(dialog, this);
                if (definition == null)
                {
                    return;
                }

                var ingredient = new IngredientConfiguration
                {
                    Command = definition.Shared.Name,
                };

                // The pane is built before the ingredient joins Recipe.Ingredients. Then it is
                // shown, and the recipe is marked as changed.
                var viewModel = AddIngredientViewModel(ingredient);

                Recipe.Ingredients.Add(ingredient);
                ActivateItem(viewModel);
                CanSave = true;
            }
            catch (TaskCanceledException)
            {
            }
        }

        public async void AddTrigger()
        {
            var dialog = new AddTriggerDialogViewModel(_triggerRegistry);

            try
            {
                var definition = await _dialogManager.ShowDialog(dialog, this);
                if (definition == null)
                {
                    return;
                }

                // Unlike an ingredient, the trigger's configuration is created and added to
                // Recipe.Triggers inside AddTriggerViewModel.
                var viewModel = AddTriggerViewModel(definition);

                ActivateItem(viewModel);
                CanSave = true;
            }
            catch (TaskCanceledException)
            {
            }
        }

        public void Remove()
        {
            // The configuration leaves the recipe, its pane leaves the menu, and focus returns to
            // the general pane.
            if (ActiveScreen is IngredientViewModel ingredient)
            {
                Recipe.Ingredients.Remove(ingredient.Configuration);
            }

            if (ActiveScreen is TriggerViewModel trigger)
            {
                Recipe.Triggers.Remove(trigger.Configuration);
            }

            Panes.Remove(ActiveScreen);
            ActivateItem(_generalViewModel);

            CanSave = true;
        }

        public async void Delete()
        {
            var dialogViewModel = new ConfirmDialogViewModel(
                EditorStrings.ConfirmDelete_Title,
                EditorStrings.ConfirmDelete_Text,
                EditorStrings.ConfirmDelete_ConfirmText,
                EditorStrings.ConfirmDelete_CancelText
            );

            var shouldDelete = await _dialogManager.ShowDialog(dialogViewModel, this);

            if (!shouldDelete)
            {
                return;
            }

            // Cleared because the editor has no unsaved edits left once its stored recipe is gone.
            CanSave = false;

            await _configurationManager.UpdateConfiguration(c =>
            {
                // Matches on the stored name. A recipe that was never saved has no entry, so
                // nothing is removed.
                var existing = c.Recipes.FirstOrDefault(r => r.Name == _originalRecipeName);
                if (existing != null)
                {
                    c.Recipes.Remove(existing);
                }
            });

            TryCloseAsync();
        }

        public async Task Save()
        {
            // Cleared before the awaited write, so an edit made while the write runs marks the
            // recipe as changed again.
            CanSave = false;

            await _configurationManager.UpdateConfiguration(c =>
            {
                // Removing the old entry before adding the copy makes a rename replace the recipe
                // instead of adding a second one. For example, stored "Open" renamed to "Launch"
                // removes "Open" and adds "Launch", and the line after the write makes "Launch"
                // the name to look up.
                var existing = c.Recipes.FirstOrDefault(r => r.Name == _originalRecipeName);
                if (existing != null)
                {
                    c.Recipes.Remove(existing);
                }

                c.Recipes.Add(Recipe);
            });

            _originalRecipeName = Recipe.Name;
        }

        public async void CanDeactivate(Action<bool> callback)
        {
            // With no unsaved edits, the editor may close at once.
            if (CanSave)
            {
                var dialogViewModel = new ConfirmDialogViewModel(
                    EditorStrings.ConfirmLeave_Title,
                    EditorStrings.ConfirmLeave_Text,
                    EditorStrings.ConfirmLeave_ConfirmText,
                    EditorStrings.ConfirmLeave_CancelText
                );

                // Confirming means leave and discard the edits; declining means keep them.
                var shouldCancel = !await _dialogManager.ShowDialog(dialogViewModel, this);

                // When called from Clone, keeping the edits saves them and still closes.
                // Otherwise, keeping them just stays open.
                if (shouldCancel && _shouldSaveChangesOnKeep)
                {
                    await Save();
                    callback.Invoke(true);
                }
                else
                {
                    callback.Invoke(!shouldCancel);
                }
            }
            else
            {
                callback.Invoke(true);
            }
        }

        private IngredientViewModel AddIngredientViewModel(IngredientConfiguration ingredient)
        {
            // The helper returns null for an unregistered command. Such an ingredient gets no pane
            // and no subscription.
            var viewModel = _recipeHelper.CreateIngredientViewModel(ingredient, Recipe);
            if (viewModel == null)
            {
                return null;
            }

            Panes.Add(viewModel);
            viewModel.PropertyChanged += ChildPropertyChanged;

            return viewModel;
        }

        private TriggerViewModel AddTriggerViewModel(TriggerDefinition definition)
        {
            // Used for a new trigger. Its configuration is built from the definition and joins the
            // recipe here.
            var configuration = _triggerRegistry.CreateConfiguration(definition);

            Recipe.Triggers.Add(configuration);

            return AddTriggerViewModel(configuration, definition);
        }

        private TriggerViewModel AddTriggerViewModel(TriggerConfiguration configuration)
        {
            // Stored triggers are matched to their definition by normalized name.
            var definition = _triggerRegistry.Definitions.FirstOrDefault(
                d => d.NormalizedName == configuration.NormalizedName
            );

            return AddTriggerViewModel(configuration, definition);
        }

        private TriggerViewModel AddTriggerViewModel(
            TriggerConfiguration configuration,
            TriggerDefinition definition)
        {
            var viewModel = _recipeHelper.CreateTriggerViewModel(configuration, definition, Recipe);

            Panes.Add(viewModel);
            // Each pane's changes go to ChildPropertyChanged, which sets CanSave.
            viewModel.PropertyChanged += ChildPropertyChanged;

            return viewModel;
        }

        /// <summary>
        /// Writes only the enabled flag to the stored recipe, so toggling takes effect without
        /// saving other edits. A recipe not yet stored under the original name takes the flag
        /// with its first save.
        /// </summary>
        private async Task EnableRecipe(bool enabled)
        {
            await _configurationManager.UpdateConfiguration(c =>
            {
                var recipe = c.Recipes.FirstOrDefault(r => r.Name == _originalRecipeName);
                if (recipe != null)
                {
                    recipe.Enabled = enabled;
                }
            });
        }

        private async void ChildPropertyChanged(
            object sender,
            PropertyChangedEventArgs args)
        {
            // These names never mark the recipe as changed; Enabled is stored straight away below
            // instead.
            var properties = new[] { "IsActive", "Parent", "IsInitialized", "IsHotkeyValid", "Enabled" };
            if (!properties.Contains(args.PropertyName))
            {
                CanSave = true;
            }

            if (args.PropertyName == "Enabled")
            {
                await EnableRecipe(Recipe.Enabled);
            }
        }

        private async void Clone(object sender, EventArgs e)
        {
            // The copy includes any unsaved edits. It is stored at once as a new entry, with its
            // Id cleared and a space plus the localized copy word added to its name.
            var newRecipe = ObjectCopier.Clone(Recipe);
            newRecipe.Id = null;
            newRecipe.Name += " " + EditorStrings.RecipeCopy;

            await _configurationManager.UpdateConfiguration(c =>
            {
                c.Recipes.Add(newRecipe);
            });

            // Built-in recipes are disabled once copied, so the copy replaces them; the edited
            // recipe too, as the edits the user keeps are saved below.
            if (!Recipe.IsCustomRecipe)
            {
                Recipe.Enabled = false;
                await EnableRecipe(false);
            }

            // Closing does not ask the guard, so it is asked here; the flag stays set until the
            // user has answered, so that CanDeactivate saves the edits the user keeps.
            _shouldSaveChangesOnKeep = true;

            // CanDeactivate is async void, so the answer comes back only through this callback,
            // after any save it makes.
            CanDeactivate(canClose =>
            {
                _shouldSaveChangesOnKeep = false;
                if (canClose)
                {
                    TryCloseAsync();
                }
            });
        }
    }
}
