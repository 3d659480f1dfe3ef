/*
 * Edits a hotkey that is kept as a string. Record parses the current text into a keyboard
 * combination, shows the hotkey dialog with it, and stores the recorded combination's text. The
 * dialog manager, hotkey manager and bus are settable properties, and Record uses all three.
 */
using ZenriDex.Core.Commands;
using ZenriDex.Core.Communication;
using ZenriDex.Core.Keyboard;
using ZenriDex.UI.Components.Settings.Recipes.Editor.HotkeyDialog;
using ZenriDex.UI.Helpers.Dialogs;
using ZenriDex.UI.ViewModels;

namespace ZenriDex.UI.Components.Arguments.Hotkey
{
    /// <summary>
    /// A key combination, recorded in the hotkey dialog; the container gives it the services the
    /// dialog needs.
    /// </summary>
    internal sealed class HotkeyEditorViewModel : ArgumentEditorViewModel<ArgumentDefinition, string>
    {
        public HotkeyEditorViewModel(ArgumentDefinition definition, PropertyReference<string> reference) : base(definition, reference)
        {
        }

        public IDialogManager DialogManager { get; set; }

        public IHotkeyManager HotkeyManager { get; set; }

        public IMessageBus Bus { get; set; }

        public async void Record()
        {
            // The parse result is not checked, so the dialog gets whatever TryParse put out, even
            // when parsing fails.
            KeyboardCombination.TryParse(Value, out var hotkey);
            var recorded = await DialogManager.ShowDialog(new HotkeyDialogViewModel(hotkey, HotkeyManager, Bus), this);
            // A null result leaves the value unchanged.
            if (recorded != null)
            {
                Value = recorded.ToString();
            }
        }
    }
}
