/*
 * A state message under the fixed key "Hotkeys" that carries the sequence passed in as disabled
 * recipes, stored as given without copying. Clear is never assigned, so it stays false.
 */
namespace ZenriDex.Core.Communication.Messages
{
    using System.Collections.Generic;

    public class HotkeyStateMessage : Message, IStateMessage
    {
        public const string KeyName = "Hotkeys";

        public HotkeyStateMessage(IEnumerable<string> disabledRecipes)
        {
            Key = KeyName;
            DisabledRecipes = disabledRecipes;
        }

        /// <inheritdoc />
        public string Key { get; }

        public IEnumerable<string> DisabledRecipes { get; }

        /// <inheritdoc />
        public bool Clear { get; }
    }
}
