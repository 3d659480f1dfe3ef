/*
 * Holds the fixed description of one command (name, request and result types, optional summarizer
 * type, icons and flags) and derives two values from the name: a resource base name for its
 * strings and a category. Everything is set once in the constructor, and every property is
 * read-only.
 */
namespace ZenriDex.Core.Commands
{
    using System;
    using MahApps.Metro.IconPacks;

    public class CommandDefinition
    {
        public CommandDefinition(string name, Type requestType, Type resultType, Symbol modernIcon, PackIconModernKind legacyIcon, Type summarizerType = default, bool isRecipeCapable = true, bool disabled = false)
        {
            this.Name = name;
            this.RequestType = requestType;
            this.ResultType = resultType;
            this.SummarizerType = summarizerType;
            this.ModernIcon = modernIcon;
            this.LegacyIcon = legacyIcon;
            this.IsRecipeCapable = isRecipeCapable;
            this.Disabled = disabled;

            // Example: "window:move-left" becomes "window.moveleft", and the base name becomes
            // "ZenriDex.Core.Commands.window.moveleftCommandStrings".
            var resourceName = this.Name.Replace("uncategorized:", string.Empty)
                                    .Replace(':', '.')
                                    .Replace("-", string.Empty);

            this.ResourceBaseName = "ZenriDex.Core.Commands." + resourceName + "CommandStrings";

            // The category is the text before the first colon, matched case-insensitively, so
            // "window:move-left" gives "window". A name without a colon makes IndexOf return -1
            // and Substring throw, so every name needs one. A prefix that matches no category
            // falls back to Uncategorized.
            if (Enum.TryParse(this.Name.Substring(0, this.Name.IndexOf(':')), true, out CommandCategory category))
            {
                this.Category = category;
            }
            else
            {
                this.Category = CommandCategory.Uncategorized;
            }
        }

        public string Name { get; }

        public CommandCategory Category { get; }

        public Type RequestType { get; }

        public Type ResultType { get; }

        public string ResourceBaseName { get; }

        public Type SummarizerType { get; }

        public bool IsRecipeCapable { get; }

        public bool Disabled { get; }

        public Symbol ModernIcon { get; }

        public PackIconModernKind LegacyIcon { get; }
    }
}
