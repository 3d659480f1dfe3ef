/*
 * A Button that adds four dependency properties and no behaviour. They are a Symbol defaulting to
 * Symbol.Logo, a title, an explanation text, and a MahApps Modern icon kind defaulting to None.
 * Their CLR wrappers only forward to GetValue and SetValue.
 */
using MahApps.Metro.IconPacks;
using System.Windows;
using System.Windows.Controls;
using ZenriDex.Core;

namespace ZenriDex.UI.Controls
{
public class ExplainedButton : Button
{
    /// <summary>
    /// The default is Symbol.Logo rather than the enum's zero value.
    /// </summary>
    public static readonly DependencyProperty SymbolProperty = DependencyProperty.Register(
        "Symbol", typeof(Symbol), typeof(ExplainedButton), new PropertyMetadata(Symbol.Logo));

    /// <summary>
    /// Title and Explanation default to null until set.
    /// </summary>
    public static readonly DependencyProperty TitleProperty = DependencyProperty.Register(
        "Title", typeof(string), typeof(ExplainedButton), new PropertyMetadata(null));

    public static readonly DependencyProperty ExplanationProperty = DependencyProperty.Register(
        "Explanation", typeof(string), typeof(ExplainedButton), new PropertyMetadata(null));

    public static readonly DependencyProperty FallbackIconProperty = DependencyProperty.Register(
        "FallbackIcon", typeof(PackIconModernKind), typeof(ExplainedButton), new PropertyMetadata(PackIconModernKind.None));

    /// <summary>
    /// XAML bindings and styles set the dependency property directly, bypassing this wrapper, so
    /// any logic added to these accessors would not run for them.
    /// </summary>
    public PackIconModernKind FallbackIcon
    {
        get => (PackIconModernKind) GetValue(FallbackIconProperty);
        set => SetValue(FallbackIconProperty, value);
    }

    public string Explanation
    {
        get => (string) GetValue(ExplanationProperty);
        set => SetValue(ExplanationProperty, value);
    }

    public string Title
    {
        get => (string) GetValue(TitleProperty);
        set => SetValue(TitleProperty, value);
    }

    public Symbol Symbol
    {
        get => (Symbol) GetValue(SymbolProperty);
        set => SetValue(SymbolProperty, value);
    }
}
}
