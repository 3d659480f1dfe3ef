/*
 * Defines the "keyboard:hotkey" trigger, which holds the hotkey as a string parameter. Its
 * summarizer appends the hotkey to the display name: "Hotkey" with "Ctrl+Alt+Left" gives "Hotkey
 * (Ctrl+Alt+Left)".
 */
using MahApps.Metro.IconPacks;
using ZenriDex.Core.Commands;
using ZenriDex.Core.Recipes.Triggers;

namespace ZenriDex.Core.Settings.Triggers
{
    [Trigger("keyboard:hotkey", Symbol.KeyboardShortcut, (PackIconModernKind)486, typeof(HotkeyTriggerSummarizer))]
    public class HotkeyTriggerConfiguration : TriggerConfiguration
    {
        [Parameter(DefinitionType = typeof(HotkeyArgumentDefinition))]
        public string Hotkey { get; set; }
    }

    public class HotkeyTriggerSummarizer : ITriggerSummarizer
    {
        public string Summarize(TriggerDefinition definition, TriggerConfiguration configuration)
        {
            // Expects a HotkeyTriggerConfiguration, the only class paired with this summarizer. A
            // null Hotkey gives "Hotkey ()".
            var trigger = configuration as HotkeyTriggerConfiguration;
            return definition.DisplayName + " (" + trigger.Hotkey + ")";
        }
    }
}
