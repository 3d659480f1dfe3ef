/*
 * Holds one hotkey binding. Only the key, the modifier (as a number) and the unique id reach the
 * XML; the defaults, the callback, the group and the live Hotkey exist only in memory. The display
 * name and the readable key text are built each time they are read.
 */
using System;
using System.Windows.Forms;
using System.Xml.Serialization;
using ZenriDex.Resources;

namespace ZenriDex.Hotkeys {
    [Serializable()]
    public class HotkeyAction {
        [XmlIgnore]
        public Keys DefaultHotkey { get; set; }
        [XmlIgnore]
        public SpecialKeys DefaultHotkeyModifier { get; set; }
        [XmlIgnore]
        public HotkeyActionCalled Function { get; set; }
        [XmlIgnore]
        public HotkeyGroup Group { get; set; }
        [XmlIgnore]
        public Hotkey HotkeyObject { get; set; }
        [XmlIgnore]
        public string Name {
            get { return CommonResources.ResourceManager.GetString("sKeyboard" + UniqueId); }
        }
        public Keys Hotkey { get; set; }
        [XmlIgnore]
        public SpecialKeys HotkeyModifier { get; set; }
        /// <summary>
        /// HotkeyModifier is XML-ignored, so this uint carries it through serialization; the setter
        /// casts the stored number back so the modifier is restored on load.
        /// </summary>
        public uint HotkeyModifierValue {
            get { return (uint) HotkeyModifier; }
            set { HotkeyModifier = (SpecialKeys) value; }
        }
        public string UniqueId { get; set; }
        [XmlIgnore]
        public string HotkeyString {
            get {
                string strHotkey = String.Empty;

                if (HotkeyModifier != SpecialKeys.None)
                    strHotkey = ZenriDex.Hotkeys.Hotkey.SpecialKeysToString(HotkeyModifier) + " + ";

                strHotkey += Hotkey.ToString();

                // Keys.ToString writes combined flags with commas, so "A, Control" becomes "A +
                // Control"; either Windows key shows as "Win".
                strHotkey = strHotkey.Replace(", ", " + ").Replace("LWin", "Win").Replace("RWin", "Win");
                return strHotkey;
            }
        }

        public override string ToString() {
            return Name;
        }
    }
}
