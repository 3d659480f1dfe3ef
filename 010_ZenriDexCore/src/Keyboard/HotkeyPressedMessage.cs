using ZenriDex.Core.Communication.Messages;

namespace ZenriDex.Core.Keyboard
{
    /// <summary>
    /// The core tells that a registered hotkey was pressed, and the recipe it belongs to.
    /// </summary>
    public class HotkeyPressedMessage : Message
    {
        public KeyboardCombination Hotkey { get; set; }

        public string RecipeName { get; set; }
    }
}
