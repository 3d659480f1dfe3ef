/*
 * Button that carries Label, Symbol Icon and ReplacementIcon dependency properties and, when a
 * context menu is attached, opens that menu on click instead of clicking normally.
 */
using ZenriDex.Core;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace ZenriDex.UI.Controls
{
    public class RevealButton : Button
    {
        public static readonly DependencyProperty LabelProperty =
            DependencyProperty.Register("Label",
            typeof(string), typeof(RevealButton),
            new PropertyMetadata(null));

        /// <summary>
        /// Defaults to the zero value of Symbol.
        /// </summary>
        public static readonly DependencyProperty IconProperty =
            DependencyProperty.Register("Icon",
            typeof(Symbol), typeof(RevealButton),
            new PropertyMetadata(default(Symbol)));

        public static readonly DependencyProperty ReplacementIconProperty =
            DependencyProperty.Register("ReplacementIcon",
            typeof(Control), typeof(RevealButton),
            new PropertyMetadata(null));

        public Control ReplacementIcon
        {
            get { return (Control)GetValue(ReplacementIconProperty); }
            set { SetValue(ReplacementIconProperty, value); }
        }

        public string Label
        {
            get { return (string)GetValue(LabelProperty); }
            set { SetValue(LabelProperty, value); }
        }

        public Symbol Icon
        {
            get { return (Symbol)GetValue(IconProperty); }
            set { SetValue(IconProperty, value); }
        }

        protected override void OnClick()
        {
            // With a menu set, base.OnClick is skipped, so the Click event and any Command are not
            // raised; the menu opens under the button and at least as wide as it.
            if (ContextMenu != null)
            {
                ContextMenu.PlacementTarget = this;
                ContextMenu.Placement = PlacementMode.Bottom;
                // ActualWidth is read at click time, so the menu follows the button's current
                // rendered width.
                ContextMenu.MinWidth = this.ActualWidth;
                ContextMenu.IsOpen = true;
            }
            else
            {
                base.OnClick();
            }
        }
    }
}
