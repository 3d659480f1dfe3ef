/*
 * Keeps the hotkey actions loaded from UserSettings and binds each one to a Hotkey registered on
 * the given control. Create must run first, because Get only returns the last instance created.
 * Actions are declared with RegisterHotkeyAction, and RegisterHotkeys then builds their Hotkey
 * objects. Enabled and ReregisterHotkeys dereference those objects, so they should be used only
 * after RegisterHotkeys. Presses are mapped back to the action's callback by UniqueId, and Save
 * writes the action list to the settings.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Forms;

namespace ZenriDex.Hotkeys {
    public class HotkeyManager {
        private static HotkeyManager _instance;
        private readonly Control _windowMessageControl;
        private ICollection<HotkeyAction> _actions = new Collection<HotkeyAction>();
        /// <summary>
        /// Starts true to match RegisterHotkeys, which registers without checking it; change it
        /// only through Enabled so registrations stay in step.
        /// </summary>
        private bool _enabled = true;

        private HotkeyManager(Control windowMessageControl) {
            _windowMessageControl = windowMessageControl;
            ReloadSettings();
        }

        public bool Enabled {
            get { return _enabled; }
            set {
                // Registrations change only when the value actually changes, so setting the same
                // value again does not unregister or register anything.
                if(value != _enabled) {
                    if(value)
                        EnableAll();
                    else
                        DisableAll();
                }
                _enabled = value;
            }
        }

        public ICollection<HotkeyAction> AllActions {
            get { return _actions; }
        }

        ~HotkeyManager() {
            Save();
        }

        public static HotkeyManager Create(Control windowMessageControl) {
            // Each call replaces the shared instance that Get returns.
            _instance = new HotkeyManager(windowMessageControl);
            return _instance;
        }

        public static HotkeyManager Get() {
            return _instance;
        }

        public void ReloadSettings() {
            var settings = UserSettings.Instance;
            // Takes the object returned by the settings without copying it here, so actions added
            // later by RegisterHotkeyAction go into that object.
            _actions = settings.HotkeyActions;
        }

        private void DisableAll() {
            foreach(var hotkeyAction in _actions)
                if(hotkeyAction.HotkeyObject.Registered)
                    hotkeyAction.HotkeyObject.Unregister();
        }

        private void EnableAll() {
            foreach(var hotkeyAction in _actions)
                if(hotkeyAction.HotkeyObject.GetCanRegister(_windowMessageControl))
                    hotkeyAction.HotkeyObject.Register(_windowMessageControl);
        }

        public void RegisterHotkeys() {
            foreach(HotkeyAction hotkeyAction in _actions) {
                // The modifier flags are split into the four booleans Hotkey takes; for example,
                // Control|Alt gives shift false, control true, alt true and windows false.
                // UniqueId is copied so HotkeyObjectPressed can find the action again.
                hotkeyAction.HotkeyObject = new Hotkey(hotkeyAction.Hotkey,
                    (hotkeyAction.HotkeyModifier & SpecialKeys.Shift) == SpecialKeys.Shift,
                    (hotkeyAction.HotkeyModifier & SpecialKeys.Control) == SpecialKeys.Control,
                    (hotkeyAction.HotkeyModifier & SpecialKeys.Alt) == SpecialKeys.Alt,
                    (hotkeyAction.HotkeyModifier & SpecialKeys.Windows) == SpecialKeys.Windows) {
                        UniqueId = hotkeyAction.UniqueId
                    };
                hotkeyAction.HotkeyObject.Pressed += HotkeyObjectPressed;

                // An action with Keys.None still gets a Hotkey object but is not registered.
                if(hotkeyAction.HotkeyObject.KeyCode != Keys.None)
                    if(hotkeyAction.HotkeyObject.GetCanRegister(_windowMessageControl))
                        hotkeyAction.HotkeyObject.Register(_windowMessageControl);
            }
        }

        private void HotkeyObjectPressed(object sender, System.ComponentModel.HandledEventArgs e) {
            var hotkey = (Hotkey)sender;
            HotkeyAction hotkeyAction = FindHotkey(hotkey.UniqueId);
            // A press is ignored while the manager is disabled, when no action has the id, or when
            // the action has no callback; otherwise the action itself is passed to its callback.
            if(Enabled && hotkeyAction != null && hotkeyAction.Function != null)
                hotkeyAction.Function(hotkeyAction);
        }

        public void Save() {
            UserSettings settings = UserSettings.Instance;
            // ToList copies the actions into a new list before UserSettings.Save stores them.
            settings.HotkeyActions = _actions.ToList();
            settings.Save();
        }

        private HotkeyAction FindHotkey(string uniqueId) {
            foreach (HotkeyAction hotkeyAction in _actions) {
                // Linear search; if ids repeat, the first match wins, and null means no action has
                // the id.
                if (hotkeyAction.UniqueId == uniqueId) {
                    return hotkeyAction;
                }
            }

            return null;
        }

        public void ReregisterHotkeys() {
            foreach(var hotkeyAction in _actions) {
                // Unregistering first lets the same Hotkey be registered again with the key and
                // modifiers copied below.
                if(hotkeyAction.HotkeyObject.Registered)
                    hotkeyAction.HotkeyObject.Unregister();
                hotkeyAction.HotkeyObject.KeyCode = hotkeyAction.Hotkey;
                hotkeyAction.HotkeyObject.Shift = (hotkeyAction.HotkeyModifier & SpecialKeys.Shift) == SpecialKeys.Shift;
                hotkeyAction.HotkeyObject.Control = (hotkeyAction.HotkeyModifier & SpecialKeys.Control) == SpecialKeys.Control;
                hotkeyAction.HotkeyObject.Alt = (hotkeyAction.HotkeyModifier & SpecialKeys.Alt) == SpecialKeys.Alt;
                hotkeyAction.HotkeyObject.Windows = (hotkeyAction.HotkeyModifier & SpecialKeys.Windows) == SpecialKeys.Windows;

                // Unlike RegisterHotkeys, this neither checks for Keys.None nor reads Enabled;
                // only GetCanRegister decides.
                if(hotkeyAction.HotkeyObject.GetCanRegister(_windowMessageControl))
                    hotkeyAction.HotkeyObject.Register(_windowMessageControl);
            }
        }

        public void RegisterHotkeyAction(string uniqueId, HotkeyActionCalled function, SpecialKeys defaultHotkeyModifier, Keys defaultHotkey, HotkeyGroup group) {
            var hotkeyAction = FindHotkey(uniqueId);
            // An action already loaded from the settings keeps its saved key and modifier; only an
            // unknown id starts from the defaults.
            if (hotkeyAction == null)
            {
                hotkeyAction = new HotkeyAction() { Hotkey = defaultHotkey, HotkeyModifier = defaultHotkeyModifier, UniqueId = uniqueId};
                _actions.Add(hotkeyAction);
            }
            // These members are XML-ignored, so they are set again on every call, whether the
            // action was found or newly created.
            hotkeyAction.DefaultHotkeyModifier = defaultHotkeyModifier;
            hotkeyAction.DefaultHotkey = defaultHotkey;
            hotkeyAction.Function = function;
            hotkeyAction.Group = group;
        }
    }
}
