/*
 * Builds the UI part's container with a dialog manager that answers without WPF, then drives the
 * recipe editor's view models. The tests cover an optional argument's tick box, the guard on
 * leaving an edited recipe, opening a recipe with an unregistered command, and saving, renaming
 * and cloning. Answer.Confirm is shared state, read at the moment each dialog is shown, so a test
 * can change the answer between dialogs. UIThread catches what an async void setter throws, which
 * would otherwise end the process.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Caliburn.Micro;
using Xunit;
using ZenriDex.Core.Communication.Messages;
using ZenriDex.Core.Settings;
using ZenriDex.UI.Components.Arguments.Nullable;
using ZenriDex.UI.Components.Dialogs.Confirm;
using ZenriDex.UI.Components.Settings.Recipes.Editor;
using ZenriDex.UI.Components.Settings.Recipes.Editor.General;
using ZenriDex.UI.Helpers.Dialogs;

namespace ZenriDex.Tests.UI
{
    /// <summary>The recipe editor's view models, as the UI process's container makes them.</summary>
    public class RecipeEditorTests : HubTestBase
    {
        /// <summary>The user's answer to the confirmation that WPF would show.</summary>
        private class Answer : IDialogManager
        {
            /// <summary>
            /// Read on every ShowDialog call rather than once, so flipping it between calls changes
            /// the next answer.
            /// </summary>
            public bool Confirm { get; set; }

            /// <summary>
            /// Confirming casts the dialog to ConfirmDialogViewModel, so with Confirm true any
            /// other dialog type throws InvalidCastException. The returned task is the one that
            /// Confirm or Cancel completes.
            /// </summary>
            public Task<T> ShowDialog<T>(DialogViewModel<T> dialog, object owner)
            {
                if (Confirm)
                    ((ConfirmDialogViewModel)(object)dialog).Confirm();
                else
                    dialog.Cancel();
                return dialog.Result;
            }
        }

        /// <summary>The UI thread, which would end the process on what an async void handler throws.</summary>
        private class UIThread : SynchronizationContext
        {
            /// <summary>
            /// Only the most recent exception is kept; a later one overwrites it.
            /// </summary>
            public Exception Thrown { get; private set; }

            /// <summary>
            /// Runs each posted callback inline on the caller's thread. That lets a continuation of
            /// an async void handler finish before the setter that started it returns, and lets its
            /// exception be recorded instead of escaping.
            /// </summary>
            public override void Post(SendOrPostCallback callback, object state)
            {
                try
                {
                    callback(state);
                }
                catch (Exception exception)
                {
                    Thrown = exception;
                }
            }
        }

        /// <summary>
        /// When no answer is passed, a new Answer with Confirm false is registered, so every
        /// confirmation is cancelled.
        /// </summary>
        private async Task<SimpleContainer> StartUI(Answer answer = null) => await Start(ApplicationPart.UserInterface, c => c
            .Instance<IDialogManager>(answer ?? new Answer())
            .Singleton<EditorViewModelFactory>()
            .Singleton<IRecipeViewModelHelper, RecipeViewModelHelper>());

        [Fact]
        public async Task OptionalArgumentTakesAValueWhenTickedAndLosesItWhenUnticked()
        {
            var helper = (await StartUI()).GetInstance<IRecipeViewModelHelper>();
            // Parameters starts empty, so the optional Number argument has no value yet.
            var ingredient = new IngredientConfiguration { Command = "window:cycle-position", Parameters = new Dictionary<string, object>() };
            var number = (NullableWrapperEditorViewModel)helper.CreateIngredientViewModel(ingredient, new RecipeConfiguration()).Arguments
                .Single(argument => argument.Definition.Name == "Number");
            Assert.False(number.HasValue);

            number.HasValue = true;
            Assert.True(number.HasValue);
            // Ticking writes the default 0 under the lowercase key "number".
            Assert.Equal(0, ingredient.Parameters["number"]);

            number.HasValue = false;
            // Unticking stores null but keeps the key; the indexer would throw
            // KeyNotFoundException if the entry had been removed.
            Assert.Null(ingredient.Parameters["number"]);
        }

        [Fact]
        public async Task LeavingWithChangesIsAllowedOnConfirmAndRefusedOnCancel()
        {
            var answer = new Answer();
            var container = await StartUI(answer);
            var editor = container.GetInstance<EditorViewModelFactory>().Create(container.GetInstance<IConfigurationManager>().Configuration.Recipes.First());
            // Renaming the first stored recipe gives the editor unsaved changes, which makes
            // leaving ask for confirmation.
            editor.Panes.OfType<GeneralViewModel>().Single().Name = "Renamed";

            // A fresh TaskCompletionSource per call, since SetResult throws if called a second
            // time. Confirm is set before CanDeactivate, because the dialog reads it right away.
            // Bounded caps the wait, so Result is read only once the task has completed.
            async Task<bool> MayLeave(bool confirm)
            {
                answer.Confirm = confirm;
                var mayLeave = new TaskCompletionSource<bool>();
                editor.CanDeactivate(mayLeave.SetResult);
                await Bounded(mayLeave.Task);
                return mayLeave.Task.Result;
            }

            Assert.True(await MayLeave(true));
            Assert.False(await MayLeave(false));
        }

        [Fact]
        public async Task EditorOpensForARecipeWhoseCommandIsNoLongerRegistered()
        {
            var container = await StartUI();
            var recipe = new RecipeConfiguration { Name = "Old" };
            recipe.Ingredients.Add(new IngredientConfiguration { Command = "window:gone" });
            // Only the second ingredient names a command expected to be registered; the first
            // names one that is not.
            recipe.Ingredients.Add(new IngredientConfiguration { Command = "window:cycle-position" });

            var editor = container.GetInstance<EditorViewModelFactory>().Create(recipe);

            Assert.Equal(2, editor.Panes.Count);
            // The unregistered ingredient is kept in the recipe rather than dropped.
            Assert.Equal(2, editor.Recipe.Ingredients.Count);
        }

        [Fact]
        public async Task AnUnsavedRecipeTakesTheEnabledToggleAndACloneSavesTheEditsTheUserKeeps()
        {
            // Both the core and the UI part run; the final checks poll the UI container's
            // configuration with WaitFor, since the saved changes arrive asynchronously.
            await Start(ApplicationPart.Core);
            var container = await StartUI(new Answer { Confirm = false });
            var configuration = container.GetInstance<IConfigurationManager>();
            var editor = container.GetInstance<EditorViewModelFactory>().Create(new RecipeConfiguration { Name = "Mine" });
            var general = editor.Panes.OfType<GeneralViewModel>().Single();

            // The UIThread context is installed only around the Enabled setter, so any async void
            // work it starts runs inline and its exception lands in Thrown. It is removed straight
            // away so the test's own awaits do not post to it.
            var uiThread = new UIThread();
            SynchronizationContext.SetSynchronizationContext(uiThread);
            general.Enabled = false;
            SynchronizationContext.SetSynchronizationContext(null);
            Assert.Null(uiThread.Thrown);
            // The first save stores Mine with Enabled false; the rename after it is not saved
            // before Clone is called.
            await editor.Save();
            general.Name = "Renamed";
            general.Clone();

            await WaitFor(() => configuration.Configuration.Recipes.Any(r => r.Name == "Renamed"));
            // The renamed recipe keeps the Enabled false set before the first save.
            Assert.False(configuration.Configuration.Recipes.Single(r => r.Name == "Renamed").Enabled);
            // The clone's name is the kept name plus a space and EditorStrings.RecipeCopy.
            Assert.Contains(configuration.Configuration.Recipes, r => r.Name == "Renamed " + EditorStrings.RecipeCopy);
            // No recipe named Mine remains, so the renamed one replaced the saved original rather
            // than being added next to it.
            Assert.DoesNotContain(configuration.Configuration.Recipes, r => r.Name == "Mine");
        }
    }
}
