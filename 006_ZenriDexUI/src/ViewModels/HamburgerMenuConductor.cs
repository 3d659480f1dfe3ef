/*
 * Conductor that wraps each pane in a menu item, rebuilds both Items and Menu from Panes, and
 * activates the first item once the view is ready. Before leaving a screen that implements
 * IGuardDeactivate, it asks that screen first and keeps the hamburger control's selection in step
 * with the answer. It watches its own PropertyChanged for ActiveItem changes, then raises
 * ActiveScreen and calls the OnScreenActivated hook.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using System.Timers;
using System.Windows;
using System.Windows.Controls;
using Caliburn.Micro;
using MahApps.Metro.Controls;
using ZenriDex.UI.Components.Settings.Recipes.Editor.Ingredient;
using ZenriDex.UI.Components.Settings.Recipes.Editor.Trigger;
using ZenriDex.UI.Helpers;

namespace ZenriDex.UI.ViewModels
{
    public class HamburgerMenuConductor<T>: Conductor<HamburgerMenuItem>.Collection.OneActive where T : class, IScreen, IHaveIcon
    {
        public HamburgerMenuConductor(IEnumerable<T> panes)
        {
            Panes = new ObservableCollection<T>(panes);
            // Any add, remove or move in Panes rebuilds every wrapper, so wrapper references do
            // not survive a change.
            Panes.CollectionChanged += (sender, args) => PopulateCollections();

            PropertyChanged += OnPropertyChanged;
        }

        public HamburgerMenuItemCollection Menu { get; } = new HamburgerMenuItemCollection();

        public ObservableCollection<T> Panes { get; }

        /// <summary>
        /// Null when nothing is active or when the active item is not one of this conductor's
        /// wrappers.
        /// </summary>
        public T ActiveScreen => (ActiveItem as HamburgerMenuItemWrapper<T>)?.Screen;

        public virtual void OnScreenActivated(T screen)
        {
        }

        /// <summary>
        /// Finds the wrapper by reference equality on the wrapped screen. If no pane matches, null
        /// is passed on.
        /// </summary>
        public void ActivateItem(T screen)
        {
            var item =
                Items
                    .OfType<HamburgerMenuItemWrapper<T>>()
                    .FirstOrDefault(i => i.Screen == screen);
            ActivateItemAsync(item);
        }

        protected override async Task OnActivateAsync(System.Threading.CancellationToken cancellationToken)
        {
            await base.OnActivateAsync(cancellationToken);
            // Runs after base activation, so the wrappers exist by the time the view becomes
            // ready.
            PopulateCollections();
        }
        
        /// <summary>
        /// Called when the view has completed being set up for hte view model.
        /// </summary>
        /// <param name="view">The view.</param>
        protected override void OnViewReady(object view)
        {
            base.OnViewReady(view);
            // The 1 ms System.Timers.Timer fires once on a thread-pool thread. The activation is
            // then marshalled back to the UI thread. Items.First needs at least one pane.
            var timer = new Timer();
            timer.Interval = 1;
            timer.Elapsed += (sender, args) =>
            {
                timer.Stop();
                OnUIThread(() => ActivateItemAsync(Items.First()));
            };
            timer.Start();
        }

        protected override async Task ChangeActiveItemAsync(HamburgerMenuItem newItem, bool closePrevious, System.Threading.CancellationToken cancellationToken)
        {
            var wrapper = ActiveItem as HamburgerMenuItemWrapper<T>;
            // Only a guarded current screen takes this path. Every other switch uses the stock
            // conductor logic.
            if (wrapper?.Screen is IGuardDeactivate guard)
            {
                var hamburger = VisualTreeHelper2.FindChild<HamburgerMenu>((DependencyObject)GetView());
                // Without a hamburger control in the view, the switch is dropped and the current
                // item stays active.
                if (hamburger is null)
                {
                    return;
                }
                // Puts the menu selection back on the current item while the guard decides, so the
                // menu never shows an item that may be refused.
                hamburger.SelectedItem = wrapper;
                guard.CanDeactivate(canDeactivate =>
                {
                    if (canDeactivate)
                    {
                        ChangeActiveItemUnguarded(newItem, closePrevious);
                        hamburger.SelectedItem = newItem;
                    }
                    else
                    {
                        // When the guard refuses, ActiveItem is reassigned to the old wrapper so
                        // bindings see it stay put.
                        ActiveItem = wrapper;
                    }
                });
            }
            else
            {
                await base.ChangeActiveItemAsync(newItem, closePrevious, cancellationToken);
            }
        }

        /// <summary>
        /// Changes the active item.
        /// </summary>
        /// <param name="newItem">The new item.</param>
        /// <param name="closePrevious">Indicates whether or not to close the previous active item.</param>
        private void ChangeActiveItemUnguarded(HamburgerMenuItem newItem, bool closePrevious)
        {
            // The base task is not awaited, so this can run from the guard's synchronous callback.
            base.ChangeActiveItemAsync(newItem, closePrevious, System.Threading.CancellationToken.None);
        }

        private void OnPropertyChanged(object sender, PropertyChangedEventArgs args)
        {
            // Only ActiveItem changes matter here. Every other property notification is ignored.
            if (args.PropertyName != nameof(ActiveItem))
            {
                return;
            }

            NotifyOfPropertyChange(nameof(ActiveScreen));
            OnScreenActivated(ActiveScreen);
        }

        private void PopulateCollections()
        {
            // Menu is rebuilt after Items and holds the same wrappers in the same order.
            Items.Clear();
            Items.AddRange(Panes.Select(Wrap));

            Menu.Clear();
            foreach (var hamburgerMenuItem in Items)
            {
                Menu.Add(hamburgerMenuItem);
            }
        }

        private HamburgerMenuItemWrapper<T> Wrap(T vm)
        {
            if (vm is IChild child)
            {
                // Screens that can have a parent get this conductor as parent.
                child.Parent = this;
            }
            // The category comes from the concrete pane type. TriggerViewModel maps to Trigger,
            // IngredientViewModel maps to Ingredient, and anything else maps to Feature.
            return new HamburgerMenuItemWrapper<T>(vm)
            {
                Label = vm.DisplayName,
                Icon = vm.Icon,
                Category = vm is TriggerViewModel
                    ? RecipeEditorPageCategory.Trigger
                    : vm is IngredientViewModel
                        ? RecipeEditorPageCategory.Ingredient
                        : RecipeEditorPageCategory.Feature
            };
        }
    }
}
