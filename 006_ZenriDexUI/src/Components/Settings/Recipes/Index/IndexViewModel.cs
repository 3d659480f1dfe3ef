/*
 * Shows the configured recipes as summary rows in a view that is grouped, sorted and filtered. The
 * Recipes property builds fresh wrappers from the configuration each time it is read. Every
 * Recipes notification reaches Changed, which builds a new view over a fresh list; such
 * notifications come from configuration changes and hotkey state messages. Filter and the two Show
 * flags only re-run the filter on the view that already exists. Adding and importing open the
 * editor through ParentViewModel.ShowDetails.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using Caliburn.Micro;
using ZenriDex.Core.Commands;
using ZenriDex.Core.Communication;
using ZenriDex.Core.Communication.Messages;
using ZenriDex.Core.Recipes.Triggers;
using ZenriDex.Core.Settings;
using ZenriDex.UI.Components.Settings.Recipes.Editor;
using ZenriDex.UI.Components.Settings.Recipes.Editor.General;
using ZenriDex.UI.Converters;
using ZenriDex.UI.ViewModels;
using Microsoft.Win32;
using Newtonsoft.Json;

namespace ZenriDex.UI.Components.Settings.Recipes.Index
{
    internal sealed class IndexViewModel : SettingsAwareViewModelBase, IHandleMessage<HotkeyStateMessage>
    {
        private readonly IMessageBus _bus;
        private readonly ICommandRegistry _commandRegistry;
        private readonly ITriggerRegistry _triggerRegistry;
        /// <summary>
        /// An empty filter matches every name, because Contains with an empty string is true.
        /// </summary>
        private string _filter = string.Empty;
        private bool _showCustomRecipes = true;
        private bool _showDefaultRecipes = true;

        public IndexViewModel(IConfigurationManager configurationManager, IMessageBus bus, ICommandRegistry commandRegistry,
            ITriggerRegistry triggerRegistry) : base(configurationManager)
        {
            _bus = bus;
            _commandRegistry = commandRegistry;
            _triggerRegistry = triggerRegistry;

            DisplayName = IndexStrings.DisplayName;

            // Subscribed before the configuration hookup and the first view build, so any Recipes
            // notification raised afterwards rebuilds the view through Changed.
            PropertyChanged += Changed;

            NotifyOfConfigurationChange(c => c.Recipes, nameof(Recipes));

            UpdateFilteredRecipesView();

            _bus.Subscribe(this);
        }

        public RecipesViewModel ParentViewModel { get; internal set; }

        public string Filter
        {
            get => _filter;
            set
            {
                _filter = value;
                NotifyOfPropertyChange(nameof(Filter));
                // Refresh re-runs the filter predicate on the current view without building a new
                // list.
                FilteredRecipesView.Refresh();
            }
        }

        public bool ShowCustomRecipes
        {
            get => _showCustomRecipes;
            set
            {
                _showCustomRecipes = value;
                NotifyOfPropertyChange(nameof(ShowCustomRecipes));
                FilteredRecipesView.Refresh();
            }
        }

        public bool ShowDefaultRecipes
        {
            get => _showDefaultRecipes;
            set
            {
                _showDefaultRecipes = value;
                NotifyOfPropertyChange(nameof(ShowDefaultRecipes));
                FilteredRecipesView.Refresh();
            }
        }

        public ICollectionView FilteredRecipesView { get; private set; }

        /// <summary>
        /// Each read creates new view models, so disabled state and summaries are worked out again
        /// every time.
        /// </summary>
        public ICollection<RecipeViewModel> Recipes => Configuration.Recipes.Select(CreateViewModel).ToList();

        public Editor.EditorViewModel ShowDetails(RecipeViewModel vm) => ParentViewModel.ShowDetails(vm.Recipe);

        public void AddRecipe()
        {
            var recipe = new RecipeConfiguration();
            var vm = CreateViewModel(recipe);
            Recipes.Add(vm);
            ShowDetails(vm);
        }

        /// <summary>
        /// Hotkey state can change which recipes are disabled, so the list and its view are rebuilt
        /// to update IsRegistered.
        /// </summary>
        public void HandleMessage(HotkeyStateMessage message) => NotifyOfPropertyChange(() => Recipes);

        public async void Import()
        {
            var dlg = new OpenFileDialog();
            dlg.DefaultExt = ".recipe.json";
            dlg.Title = GeneralStrings.ExportDialogTitle;
            dlg.Filter = "Recipe files (*.recipe.json)|*.recipe.json";
            dlg.InitialDirectory = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal);
            dlg.ValidateNames = true;

            if (dlg.ShowDialog() == true && File.Exists(dlg.FileName))
            {
                // A file that is not a recipe is not imported; an exception would end the
                // program from this async void method.
                RecipeConfiguration recipe;
                try
                {
                    recipe = JsonConvert.DeserializeObject<RecipeConfiguration>(File.ReadAllText(dlg.FileName));
                }
                catch (JsonException)
                {
                    return;
                }

                if (recipe == null)
                {
                    return;
                }

                var vm = CreateViewModel(recipe);
                Recipes.Add(vm);
                // The imported recipe is opened in the editor, and that editor's Save is awaited.
                await ShowDetails(vm).Save();
            }
        }

        /// <summary>
        /// A missing state message or a missing disabled list counts as not disabled; recipes are
        /// matched by name.
        /// </summary>
        private bool IsDisabled(RecipeConfiguration recipe) => _bus.GetStateMessage<HotkeyStateMessage>(HotkeyStateMessage.KeyName)?.DisabledRecipes?.Contains(recipe.Name) ?? false;

        private RecipeViewModel CreateViewModel(RecipeConfiguration recipe)
        {
            // Each trigger is summarized by the definition with the same normalized name, and null
            // summaries are dropped; a recipe without triggers gets an empty list.
            var triggers = recipe.Triggers?.Select(t => _triggerRegistry.Definitions.First(d => d.NormalizedName == t.NormalizedName).Summarize(t))
                .Where(t => t != null) ?? new List<string>();
            // Summaries "A" and "B" join to "A, B"; no summaries give an empty string.
            var joinedTriggers = string.Join(", ", triggers);
            // Ingredients are matched by command name; one whose command is not registered is
            // left out of the summary.
            var ingredients = recipe.Ingredients?.Select(i => _commandRegistry.Definitions.FirstOrDefault(d => d.Shared.Name == i.Command)?.Summarize(i))
                .Where(t => t != null) ?? new List<string>();
            var joinedIngredients = string.Join(", ", ingredients);

            // A recipe counts as registered exactly when it is not in the disabled list.
            return new RecipeViewModel(recipe, !IsDisabled(recipe), joinedIngredients, joinedTriggers);
        }

        private void Changed(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(Recipes)) UpdateFilteredRecipesView();
        }

        private void UpdateFilteredRecipesView()
        {
            // A new list gets its own default view, so grouping, sorting and the filter have to be
            // set up again on each rebuild.
            FilteredRecipesView = CollectionViewSource.GetDefaultView(Recipes);

            FilteredRecipesView.GroupDescriptions.Clear();
            // Rows are grouped on Name passed through FirstLetterConverter.
            FilteredRecipesView.GroupDescriptions.Add(new PropertyGroupDescription
            {
                PropertyName = nameof(RecipeViewModel.Name),
                Converter = new FirstLetterConverter()
            });
            FilteredRecipesView.SortDescriptions.Clear();
            FilteredRecipesView.SortDescriptions.Add(new SortDescription(nameof(RecipeViewModel.Name), ListSortDirection.Ascending));
            FilteredRecipesView.Filter = obj =>
            {
                // Items that are not recipe rows are always shown.
                if (!(obj is RecipeViewModel recipe)) return true;
                if (recipe.Recipe.IsCustomRecipe && !ShowCustomRecipes) return false;
                if (!recipe.Recipe.IsCustomRecipe && !ShowDefaultRecipes) return false;

                // Case-insensitive substring match: a filter of "mu" matches "Mute Mic". A null
                // name is treated as empty, so it matches only an empty filter.
                return (recipe.Recipe?.Name ?? string.Empty).ToLowerInvariant().Contains(Filter.ToLowerInvariant());
            };

            // The property now holds a different view object, so bindings are told to pick it up.
            NotifyOfPropertyChange(nameof(FilteredRecipesView));
        }
    }
}
