/*
 * Edits a recipe configuration's name and enabled flag directly on the object it is given, raising
 * change notifications for bindings. Clone only raises OnClone for any subscriber. Export
 * serializes the whole recipe as indented JSON into a file chosen in a save dialog.
 */
using System;
using System.IO;
using MahApps.Metro.IconPacks;
using Microsoft.Win32;
using Newtonsoft.Json;
using ZenriDex.Core.Settings;
using ZenriDex.UI.ViewModels;

namespace ZenriDex.UI.Components.Settings.Recipes.Editor.General
{
    /// <summary>
    /// The recipe's name and whether it runs; it is exported to a file or cloned from here.
    /// </summary>
    internal sealed class GeneralViewModel : ClosableScreen, ISettingsRecipePage
    {
        private readonly RecipeConfiguration _recipe;

        public GeneralViewModel(RecipeConfiguration recipe)
        {
            _recipe = recipe;
            DisplayName = GeneralStrings.DisplayName;
        }

        /// <summary>
        /// Raised by Clone with empty arguments; nothing happens when there are no subscribers.
        /// </summary>
        public event EventHandler OnClone;

        public PackIconModernKind Icon => PackIconModernKind.Settings;

        public bool IsCustomRecipe => _recipe.IsCustomRecipe;

        public string Name
        {
            get => _recipe.Name;
            set
            {
                // Written straight into the recipe object given to the constructor, so the change
                // applies to it at once.
                _recipe.Name = value;
                NotifyOfPropertyChange(nameof(Name));
            }
        }

        public bool Enabled
        {
            get => _recipe.Enabled;
            set
            {
                _recipe.Enabled = value;
                NotifyOfPropertyChange(nameof(Enabled));
            }
        }

        public void Clone() => OnClone?.Invoke(this, EventArgs.Empty);

        /// <summary>
        /// Writes the recipe as the recipes page imports it.
        /// </summary>
        public void Export()
        {
            // Suggests the recipe's name as the file name, with .recipe.json as the default
            // extension.
            var dlg = new SaveFileDialog
            {
                DefaultExt = ".recipe.json",
                Title = GeneralStrings.ExportDialogTitle,
                Filter = "Recipe files (*.recipe.json)|*.recipe.json",
                FileName = Name
            };
            // Only an explicit OK writes the file; File.WriteAllText overwrites any existing file
            // at the chosen path.
            if (dlg.ShowDialog() == true)
            {
                File.WriteAllText(dlg.FileName, JsonConvert.SerializeObject(_recipe, Formatting.Indented));
            }
        }
    }
}
