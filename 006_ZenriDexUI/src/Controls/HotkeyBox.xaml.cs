/*
 * Edits a hotkey as four modifier flags plus one key, and mirrors them to a two-way bindable
 * KeyboardCombination. A change to any input recomputes IsValid and writes either the combined
 * value or an empty combination into KeyboardCombinationProperty. A value arriving from a binding
 * flows the other way and sets the flags and the key. _ignoreInputChanges stops the two change
 * callbacks from feeding each other in a loop. Key choices come from the Hotkey enum, and key
 * presses in the combo box select the matching entry.
 */
namespace ZenriDex.UI.Controls
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using Core;
    using Core.Keyboard;
    using Keys = System.Windows.Forms.Keys;
    using KeyEventArgs = System.Windows.Input.KeyEventArgs;

    public partial class HotkeyBox
    {
        public static readonly DependencyProperty IsWindowsSelectedProperty = DependencyProperty.Register(nameof(IsWindowsSelected), typeof(bool), typeof(HotkeyBox),
            new PropertyMetadata(false, InputPropertyChangedCallback));

        public static readonly DependencyProperty IsAltSelectedProperty = DependencyProperty.Register(nameof(IsAltSelected), typeof(bool), typeof(HotkeyBox),
            new PropertyMetadata(false, InputPropertyChangedCallback));

        public static readonly DependencyProperty IsShiftSelectedProperty = DependencyProperty.Register(nameof(IsShiftSelected), typeof(bool), typeof(HotkeyBox),
            new PropertyMetadata(false, InputPropertyChangedCallback));

        public static readonly DependencyProperty IsControlSelectedProperty = DependencyProperty.Register(nameof(IsControlSelected), typeof(bool), typeof(HotkeyBox),
            new PropertyMetadata(false, InputPropertyChangedCallback));

        public static readonly DependencyProperty KeyProperty = DependencyProperty.Register(nameof(Key), typeof(Keys), typeof(HotkeyBox),
            new PropertyMetadata(Keys.None, InputPropertyChangedCallback));

        public static readonly DependencyProperty IsValidProperty = DependencyProperty.Register(nameof(IsValid), typeof(bool), typeof(HotkeyBox),
            new PropertyMetadata(false));

        public static readonly DependencyProperty KeyboardCombinationProperty = DependencyProperty.Register(nameof(KeyboardCombination), typeof(KeyboardCombination),
            typeof(HotkeyBox), new FrameworkPropertyMetadata(null, KeyboardCombinationChangedCallback) { BindsTwoWayByDefault = true });

        /// <summary>
        /// Built once, on first use. Each Hotkey value is cast numerically to Forms Keys, so each
        /// Hotkey member maps to the Keys member with the same number.
        /// </summary>
        private static readonly Lazy<List<Keys>> AvailableKeys = new Lazy<List<Keys>>(() =>
            typeof(Hotkey).GetEnumValues().Cast<Hotkey>().Select(k => (Keys)k).ToList());
        
        /// <summary>
        /// True while one side of the sync writes the other. Callbacks that see it skip their own
        /// write-back.
        /// </summary>
        private bool _ignoreInputChanges;

        public HotkeyBox()
        {
            InitializeComponent();

            // Setting DataContext on the inner root rather than on the control lets internal
            // bindings target this control, while the control keeps its inherited DataContext for
            // outside bindings.
            LayoutRoot.DataContext = this;
        }
        
        public IReadOnlyCollection<KeyEntry> AvailableKeyEntries { get; } = new List<KeyEntry>(AvailableKeys.Value.Select(x => new KeyEntry(x)));

        [SuppressMessage("ReSharper", "LocalizableElement")]
        public KeyboardCombination KeyboardCombination
        {
            // Built fresh from the current inputs rather than from the stored value, and null
            // while the inputs are invalid. Example: Control and Shift selected give
            // KeyModifiers.Control | KeyModifiers.Shift; unselected modifiers contribute 0.
            get => !IsValid ? null : new KeyboardCombination(Key,
                (IsWindowsSelected ? KeyModifiers.Windows : 0) |
                (IsAltSelected ? KeyModifiers.Alt : 0) |
                (IsControlSelected ? KeyModifiers.Control : 0) |
                (IsShiftSelected ? KeyModifiers.Shift : 0));

            set
            {
                // With the flag set, each assignment below still updates IsValid but does not
                // rewrite KeyboardCombinationProperty. Without it, a half-applied state, such as
                // new modifiers with the old key, would overwrite the incoming value. A null value
                // clears every flag and sets Key to None.
                _ignoreInputChanges = true;
                SetValue(KeyboardCombinationProperty, value);
                IsWindowsSelected = value?.Modifier.HasFlag(KeyModifiers.Windows) ?? false;
                IsAltSelected = value?.Modifier.HasFlag(KeyModifiers.Alt) ?? false;
                IsShiftSelected = value?.Modifier.HasFlag(KeyModifiers.Shift) ?? false;
                IsControlSelected = value?.Modifier.HasFlag(KeyModifiers.Control) ?? false;
                Key = value?.Key ?? Keys.None;

                _ignoreInputChanges = false;
            }
        }

        public Keys Key
        {
            get => (Keys)GetValue(KeyProperty);
            set => SetValue(KeyProperty, value);
        }

        public bool IsControlSelected
        {
            get => (bool)GetValue(IsControlSelectedProperty);
            set => SetValue(IsControlSelectedProperty, value);
        }

        public bool IsShiftSelected
        {
            get => (bool)GetValue(IsShiftSelectedProperty);
            set => SetValue(IsShiftSelectedProperty, value);
        }

        public bool IsAltSelected
        {
            get => (bool)GetValue(IsAltSelectedProperty);
            set => SetValue(IsAltSelectedProperty, value);
        }

        public bool IsWindowsSelected
        {
            get => (bool)GetValue(IsWindowsSelectedProperty);
            set => SetValue(IsWindowsSelectedProperty, value);
        }

        public bool IsValid
        {
            get => (bool)GetValue(IsValidProperty);
            private set => SetValue(IsValidProperty, value);
        }

        private static void InputPropertyChangedCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var hotkeyBox = d as HotkeyBox;
            // A combination is valid only with Windows or Control selected and a key from the
            // Hotkey list. Alt or Shift alone never qualifies.
            hotkeyBox.IsValid = (hotkeyBox.IsWindowsSelected || hotkeyBox.IsControlSelected) && AvailableKeys.Value.Contains(hotkeyBox.Key);

            if (hotkeyBox._ignoreInputChanges)
                return;

            hotkeyBox._ignoreInputChanges = true;

            // Invalid input is published as an empty combination (Keys.None, no modifiers), not
            // null. The flag makes KeyboardCombinationChangedCallback return early; otherwise it
            // would reset the inputs from that empty value and wipe a partial selection, such as
            // Control chosen before any key.
            hotkeyBox.SetValue(KeyboardCombinationProperty, hotkeyBox.IsValid ? hotkeyBox.KeyboardCombination : new KeyboardCombination(Keys.None, 0));

            hotkeyBox._ignoreInputChanges = false;
        }

        private static void KeyboardCombinationChangedCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var hotkeyBox = d as HotkeyBox;

            if (hotkeyBox._ignoreInputChanges)
                return;

            // Sends outside changes through the CLR setter, which splits the value into modifier
            // flags and a key.
            hotkeyBox.KeyboardCombination = e.NewValue as KeyboardCombination;
        }

        private void ComboboxPreviewKeyDown(object sender, KeyEventArgs e)
        {
            // KeyInterop yields the Win32 virtual-key code, which Forms Keys uses numerically.
            // Pressing A, for example, gives 0x41, which is Keys.A.
            var key = (Keys)KeyInterop.VirtualKeyFromKey(e.Key);
            var match = AvailableKeyEntries.FirstOrDefault(k => k.Value == key);

            if (match != null)
                (sender as ComboBox).SelectedItem = match;

            // Always handled, even when no entry matches, so the combo box's own keyboard
            // navigation and text search never run.
            e.Handled = true;
        }
        
        public class KeyEntry
        {
            public KeyEntry(Keys value)
            {
                Value = value;
            }

            public Keys Value { get; }

            /// <summary>
            /// The localized name is looked up through the Hotkey enum on every read.
            /// </summary>
            public string Name => typeof(Hotkey).GetLocalizedEnumName(Value);
        }
    }
}
