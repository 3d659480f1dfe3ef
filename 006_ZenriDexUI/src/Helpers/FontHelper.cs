using System.Linq;
using System.Windows.Media;

namespace ZenriDex.UI.Helpers
{
    public static class FontHelper
    {
        /// <summary>
        /// Whether a typeface of the font has a glyph for the character (false where the font is not
        /// installed).
        /// </summary>
        public static bool GlyphExists(FontFamily fontFamily, char character) =>
            fontFamily.GetTypefaces().Any(t => t.TryGetGlyphTypeface(out var glyphs) && glyphs.CharacterToGlyphMap.ContainsKey(character));
    }
}
