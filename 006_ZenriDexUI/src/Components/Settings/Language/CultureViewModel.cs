using System.Globalization;

namespace ZenriDex.UI.Components.Settings.Language
{
    /// <summary>
    /// A language in the list, or the system's language for null; two are equal when their codes are.
    /// </summary>
    public sealed class CultureViewModel
    {
        public CultureViewModel(CultureInfo culture)
        {
            LanguageCode = culture?.Name;
            NativeName = culture?.NativeName ?? LanguageStrings.SystemDefaultLanguage;
        }

        public string LanguageCode { get; }

        public string NativeName { get; }

        public override bool Equals(object obj) => obj is CultureViewModel other && other.LanguageCode == LanguageCode;

        public override int GetHashCode() => LanguageCode?.GetHashCode() ?? 0;
    }
}
