/*
 * Base for recipe editor pages that show a set of argument editors. The constructor checks each
 * argument's value against the recipe, allows editing only when the recipe is custom, and numbers
 * the rows in order. It then subscribes to each argument's changes. MaxNoticeLevel holds the
 * highest notice level over all argument definitions. It is worked out once at construction and
 * again on every argument change. Derived pages set Icon, SymbolIcon, ActionDisplayName and
 * Subtitle through the protected setters.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using MahApps.Metro.IconPacks;
using ZenriDex.Core;
using ZenriDex.Core.Commands;
using ZenriDex.Core.Settings;
using ZenriDex.UI.Components.Arguments;
using ZenriDex.UI.ViewModels;

namespace ZenriDex.UI.Components.Settings.Recipes.Editor
{
    internal abstract class ArgumentContainerViewModelBase : ClosableScreen, ISettingsRecipePage, IHaveIcon
    {
        private readonly RecipeConfiguration _recipe;
        /// <summary>
        /// Backing field kept so a change notification is raised only when the level really
        /// differs.
        /// </summary>
        private NoticeLevel _maxNoticeLevel;

        public PackIconModernKind Icon { get; protected set; } = (PackIconModernKind) 484;
        public Core.Symbol SymbolIcon { get; protected set; } = Core.Symbol.Warning;

        protected ArgumentContainerViewModelBase(ICollection<IArgumentEditorViewModel> arguments, RecipeConfiguration recipe)
        {
            _recipe = recipe;
            Arguments = arguments;
            // Rows are numbered in enumeration order from zero, so three arguments get 0, 1 and 2.
            var row = 0;
            foreach (var arg in Arguments)
            {
                arg.PropertyChanged += ArgumentPropertyChanged;
                // Each value is checked before the notices are read below, so the first level
                // reflects the current values.
                arg.Definition.Check(arg.UntypedValue, _recipe);
                // Arguments of a default recipe are shown read-only.
                arg.IsEnabled = recipe.IsCustomRecipe;
                arg.RowIndex = row++;
            }

            // DefaultIfEmpty supplies the enum's default when no argument has a notice, since Max
            // over an empty sequence throws.
            MaxNoticeLevel = Arguments.SelectMany(a => a.Definition.Notices).Select(notice => notice.Level).DefaultIfEmpty().Max();
        }

        public ICollection<IArgumentEditorViewModel> Arguments { get; }
        public string ActionDisplayName { get; protected set; }
        public string Subtitle { get; protected set; }

        public NoticeLevel MaxNoticeLevel
        {
            get => _maxNoticeLevel;
            private set
            {
                if (value == _maxNoticeLevel) return;

                _maxNoticeLevel = value;
                NotifyOfPropertyChange(nameof(MaxNoticeLevel));
            }
        }

        private void ArgumentPropertyChanged(object sender, PropertyChangedEventArgs propertyChangedEventArgs)
        {
            // Any property change of any argument is passed on as a change of Arguments, so
            // bindings on the collection refresh.
            NotifyOfPropertyChange(nameof(Arguments));
            var arg = (IArgumentEditorViewModel) sender;
            arg.Definition.Check(arg.UntypedValue, _recipe);
            // The changed argument is checked again; the level is the highest over every argument,
            // so the others' notices still count.
            MaxNoticeLevel = Arguments.SelectMany(a => a.Definition.Notices).Select(notice => notice.Level).DefaultIfEmpty().Max();
        }
    }
}
