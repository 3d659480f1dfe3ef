/*
 * Registers the settings:set definition with its summarizer. It also defines an argument
 * definition that offers a fixed list of setting keys as suggestions.
 */
using Caliburn.Micro;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using MahApps.Metro.IconPacks;
using ZenriDex.Core.IoC;

namespace ZenriDex.Core.Commands.Settings
{
    internal class SettingsCommandsModule : IModule
    {
        public void Register(SimpleContainer container)
        {
            // As with regions:apply, the summarizer type is followed by a positional true.
            container.Instance(
                new CommandDefinition(
                    "settings:set",
                    typeof(SetCommand.Request),
                    typeof(SetCommand.Result),
                    Symbol.Settings,
                    PackIconModernKind.Settings,
                    typeof(SetCommandSummarizer),
                    true));
        }
    }

    public class SettingsSuggestiveArgumentDefinition : ArgumentDefinition, ISuggestiveArgumentDefinition
    {

        /// <summary>
        /// Each key maps to itself, so a suggestion's text and value are the same string.
        /// ToDictionary throws ArgumentException on a duplicate, so every key added must be unique.
        /// A new dictionary is built for each instance.
        /// </summary>
        public IDictionary<string, string> Suggestions { get; } = new List<string>
        {
            "startup.startOnLogon",
            "startup.runElevated",
            "updates.enabled",
            "updates.channel",
            "behavior.snap.distance",
            "behavior.transparentWindowsWhenMoving",
            "behavior.passiveMode",
            "monitor.idSelection",
            "monitor.virtualDesktop",
            "errorReporting.anonymityLevel",
            "errorReporting.enabled",
            "errorReporting.logLevel",
        }.ToDictionary(d => d, d => d);

        /// <summary>
        /// Only forwards the property and the texts to ArgumentDefinition.
        /// </summary>
        public SettingsSuggestiveArgumentDefinition(PropertyInfo property, string title, string description, string defaultDescription) : base(property, title, description, defaultDescription)
        {
        }
    }
}
