/*
 * Exposes a collection of available cultures and a flag reporting a language change.
 */
using System.Collections.Generic;
using System.Globalization;

namespace ZenriDex.Core
{
    public interface ILanguageManager
    {
        ICollection<CultureInfo> Cultures { get; }
        bool LanguageChanged { get; }
    }
}
