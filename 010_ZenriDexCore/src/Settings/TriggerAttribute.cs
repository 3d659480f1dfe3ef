/*
 * Marks a trigger configuration class with its serialized type string, two icons and an optional
 * summarizer type. TriggerJsonConverter writes that string as "type" and uses it to find the class
 * again when reading.
 */
using System;
using MahApps.Metro.IconPacks;

namespace ZenriDex.Core.Settings
{
    public class TriggerAttribute : Attribute
    {
        public TriggerAttribute(string type, Symbol symbolIcon, PackIconModernKind modernIcon, Type summarizer = null)
        {
            Type = type;
            SymbolIcon = symbolIcon;
            ModernIcon = modernIcon;
            Summarizer = summarizer;
        }

        public string Type { get; }

        public Symbol SymbolIcon { get; }

        public PackIconModernKind ModernIcon { get; }

        public Type Summarizer { get; }
    }
}
