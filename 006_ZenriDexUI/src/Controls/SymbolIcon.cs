/*
 * Icon control for a Symbol value that records, in FontHasGlyph, which is settable only from
 * inside, whether the Segoe MDL2 Assets font contains the glyph for the symbol's character code.
 */
using ZenriDex.Core;
using ZenriDex.UI.Helpers;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace ZenriDex.UI.Controls
{
    public class SymbolIcon : UserControl
    {
        public static readonly DependencyProperty SymbolProperty = DependencyProperty.Register("Symbol",
            typeof(Symbol), typeof(SymbolIcon), new PropertyMetadata(Symbol.Apps, new PropertyChangedCallback(OnSymbolChanged)));

        /// <summary>
        /// Starts true and is only recomputed when Symbol changes, so the default Symbol.Apps is
        /// never checked.
        /// </summary>
        public static readonly DependencyProperty FontHasGlyphProperty = DependencyProperty.Register("FontHasGlyph",
            typeof(bool), typeof(SymbolIcon), new PropertyMetadata(true));

        public bool FontHasGlyph
        {
            get => (bool)GetValue(FontHasGlyphProperty);
            private set => SetValue(FontHasGlyphProperty, value);
        }

        public Symbol Symbol
        {
            get => (Symbol)GetValue(SymbolProperty);
            set => SetValue(SymbolProperty, value);
        }

        private static void OnSymbolChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var control = d as SymbolIcon;
            var fontFamily = new FontFamily("Segoe MDL2 Assets");
            // The enum value is cast to a char and used as the glyph's code point.
            control.FontHasGlyph = FontHelper.GlyphExists(fontFamily, (char)control.Symbol);
        }
    }
}
