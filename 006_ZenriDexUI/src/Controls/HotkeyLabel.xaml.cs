/*
 * Displays a bound KeyboardCombination through the bindings in its XAML.
 */
namespace ZenriDex.UI.Controls
{
    using System.CodeDom.Compiler;
    using System.Windows;
    using System.Windows.Controls;
    using Core;
    using Core.Keyboard;

    public partial class HotkeyLabel
    {
        public static readonly DependencyProperty KeyboardCombinationProperty = DependencyProperty.Register(nameof(KeyboardCombination), typeof(KeyboardCombination),
            typeof(HotkeyLabel));

        public HotkeyLabel()
        {
            InitializeComponent();

            // Keeps inner bindings on this control while the control's own DataContext stays
            // inherited from its parent.
            LayoutRoot.DataContext = this;
        }

        public KeyboardCombination KeyboardCombination
        {
            get => (KeyboardCombination)GetValue(KeyboardCombinationProperty);
            set => SetValue(KeyboardCombinationProperty, value);
        }
    }
}
