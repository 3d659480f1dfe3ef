/*
 * Offers window choices for command parameters: the "$current" token for the active window,
 * followed by the titles and class names of visible, bordered desktop windows. Each suggestion's
 * key and label are the same text.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using ZenriDex.Core.Native.Windows;
using ZenriDex.Core.Native.Windows.Imports;

namespace ZenriDex.Core.Commands
{
    public class WindowArgumentDefinition : ArgumentDefinition
    {
        /// <summary>
        /// Active window.
        /// </summary>
        public const string Current = "$current";

        public WindowArgumentDefinition(
            PropertyInfo property, string title, string description, string defaultDescription
            )
            : base(property, title, description, defaultDescription)
        {
        }

        public IDictionary<string, string> Suggestions
        {
            get {
                // Titles and class names share one list. Distinct before ToDictionary keeps a
                // title repeated across windows, or equal to a class name, from causing a
                // duplicate key, and blank names are dropped.
                var windows = SystemWindowManager.Current.DesktopWindows
                    .Where(w => w.Visible)
                    .Where(w => w.Styles.HasFlag(WindowStyles.Border))
                    .SelectMany(w => new[] { w.Title, w.WindowClass })
                    .Distinct()
                    .Where(w => !string.IsNullOrWhiteSpace(w))
                    .OrderBy(w => w)
                    .ToDictionary(w => w, w => w);

                // Current is inserted first, with its label from the strings resource.
                var suggestions = new Dictionary<string, string>
                {
                    { Current, WindowArgumentDefinitionStrings.Current },
                };

                foreach (var window in windows)
                {
                    suggestions.Add(window.Key, window.Value);
                }

                return suggestions;
            }
        }
    }
}
