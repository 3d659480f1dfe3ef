/*
 * Menu item that carries a Caliburn screen and presents it as an IScreen. It forwards the name,
 * notification flag, activation state, events and lifecycle calls straight to the wrapped screen,
 * so the conductor can treat the menu item itself as its active item.
 */
using System;
using System.ComponentModel;
using System.Threading;
using System.Threading.Tasks;
using Caliburn.Micro;
using MahApps.Metro.Controls;
using ZenriDex.Core;
using ZenriDex.UI.Components.Settings;
using ZenriDex.UI.Components.Settings.Recipes.Editor.Trigger;

namespace ZenriDex.UI.ViewModels
{
    public class HamburgerMenuItemWrapper<T> : HamburgerMenuIconItem, IScreen
        where T : class, IScreen
    {
        public HamburgerMenuItemWrapper(T screen)
        {
            // The wrapper has no state of its own besides Category and the menu item properties.
            // Everything else lives on Screen.
            Screen = screen;
        }
        
        public T Screen { get; }

        /// <summary>
        /// Fallback order: the settings page symbol, then the trigger symbol, then Settings. For
        /// example, a screen that is neither type shows Settings.
        /// </summary>
        public Symbol SymbolIcon => (Screen as ISettingsPage)?.SymbolIcon ?? (Screen as TriggerViewModel)?.SymbolIcon ?? Symbol.Settings;

        /// <summary>
        /// Assigned once when HamburgerMenuConductor.Wrap creates the wrapper.
        /// </summary>
        public RecipeEditorPageCategory Category { get; set; }
        
        public string DisplayName
        {
            get => Screen.DisplayName;
            set => Screen.DisplayName = value;
        }

        public bool IsNotifying
        {
            get => Screen.IsNotifying;
            set => Screen.IsNotifying = value;
        }

        public bool IsActive => Screen.IsActive;
        
        /// <summary>
        /// Handlers are stored on the wrapped screen itself. Detaching through either the wrapper
        /// or the screen removes them.
        /// </summary>
        public event AsyncEventHandler<ActivationEventArgs> Activated
        {
            add => Screen.Activated += value;
            remove => Screen.Activated -= value;
        }

        public event EventHandler<DeactivationEventArgs> AttemptingDeactivation
        {
            add => Screen.AttemptingDeactivation += value;
            remove => Screen.AttemptingDeactivation -= value;
        }

        public event AsyncEventHandler<DeactivationEventArgs> Deactivated
        {
            add => Screen.Deactivated += value;
            remove => Screen.Deactivated -= value;
        }

        /// <summary>
        /// Property changes raised by the screen reach anything bound through the wrapper.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged
        {
            add => Screen.PropertyChanged += value;
            remove => Screen.PropertyChanged -= value;
        }

        /// <summary>
        /// Activation and deactivation act on the screen itself, so its IsActive and events change
        /// as if it were conducted directly.
        /// </summary>
        public Task ActivateAsync(CancellationToken cancellationToken = default)
        {
            return Screen.ActivateAsync(cancellationToken);
        }

        public Task DeactivateAsync(bool close, CancellationToken cancellationToken = default)
        {
            return Screen.DeactivateAsync(close, cancellationToken);
        }

        public Task TryCloseAsync(bool? dialogResult = null)
        {
            return Screen.TryCloseAsync(dialogResult);
        }

        public Task<bool> CanCloseAsync(CancellationToken cancellationToken = default)
        {
            return Screen.CanCloseAsync(cancellationToken);
        }

        public void NotifyOfPropertyChange(string propertyName)
        {
            Screen.NotifyOfPropertyChange(propertyName);
        }

        public void Refresh()
        {
            Screen.Refresh();
        }
    }
}
