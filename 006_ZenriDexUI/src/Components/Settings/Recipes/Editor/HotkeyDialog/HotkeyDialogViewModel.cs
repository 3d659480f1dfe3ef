/*
 * Backs a dialog for editing a keyboard hotkey. Subscribed to the message bus from construction,
 * it shows the hotkey and recipe name from each HotkeyPressedMessage until Hotkey next changes.
 * Availability and whether confirming is allowed are computed on read, and Confirm closes the
 * dialog with the current hotkey.
 */
using ZenriDex.Core.Communication;
using ZenriDex.Core.Communication.Messages;
using ZenriDex.Core.Keyboard;
using ZenriDex.Core.Settings;
using ZenriDex.UI.Helpers.Dialogs;
using System;
using System.Windows;

namespace ZenriDex.UI.Components.Settings.Recipes.Editor.HotkeyDialog {
	internal class HotkeyDialogViewModel : DialogViewModel<KeyboardCombination>, IHandleMessage<HotkeyPressedMessage> {
		private readonly KeyboardCombination _initialHotkey;
		private readonly IHotkeyManager _hotkeyManager;
		private readonly IMessageBus _bus;
		private KeyboardCombination _hotkey;
		private bool _hasChangedHotkeySinceOpening;
		private string _inUseBy;
		private string _inUseHotkey;

		public HotkeyDialogViewModel(KeyboardCombination hotkey, IHotkeyManager hotkeyManager, IMessageBus bus) {
			// The starting value is kept so HotkeyAvailability can skip the hotkey manager's check
			// for it.
			_hotkey = _initialHotkey = hotkey;
			_hotkeyManager = hotkeyManager;
			_bus = bus;
			_bus.Subscribe(this);

			CanCancel = true;
		}

		public KeyboardCombination Hotkey {
			get { return _hotkey; }
			set {
				if (_hotkey == value) {
					return;
				}
				// Changing the value marks the dialog as edited and re-notifies the two properties
				// derived from the hotkey.
				_hotkey = value;
				_hasChangedHotkeySinceOpening = true;

				NotifyOfPropertyChange(nameof(Hotkey));
				NotifyOfPropertyChange(nameof(HotkeyAvailability));
				NotifyOfPropertyChange(nameof(CanConfirm));

				InUseHotkey = null;
				InUseBy = null;
			}
		}

		public string InUseHotkey {
			get { return _inUseHotkey; }
			private set {
				_inUseHotkey = value;
				NotifyOfPropertyChange(nameof(InUseHotkey));
			}
		}

		public string InUseBy {
			get { return _inUseBy; }
			private set {
				_inUseBy = value;
				NotifyOfPropertyChange(nameof(InUseBy));
			}
		}

		public HotkeyAvailability HotkeyAvailability {
			get {
				// default to available if user hasn't inputed anything
				return Hotkey == _initialHotkey ? HotkeyAvailability.Available : _hotkeyManager.IsCombinationAvailable(Hotkey);
			}
		}

		public bool CanConfirm {
			get {
				// Setting a new hotkey and then the initial one again still allows confirming,
				// because the initial hotkey reads as Available.
				return _hasChangedHotkeySinceOpening && (HotkeyAvailability == HotkeyAvailability.Available || HotkeyAvailability == HotkeyAvailability.Overridable);
			}
		}

		public void Confirm() {
			Close(Hotkey);
		}

		/// <summary>
		/// Shows the pressed combination as text, along with the name of its recipe.
		/// </summary>
		public void HandleMessage(HotkeyPressedMessage message) {
			InUseHotkey = message.Hotkey.ToString();
			InUseBy = message.RecipeName;
		}
	}
}
