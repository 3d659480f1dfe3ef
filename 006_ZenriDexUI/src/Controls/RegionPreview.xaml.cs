/*
 * Draws a scaled preview of a split region configuration: each time Region changes, the canvas is
 * emptied, the control's current Width and Height are divided into areas by RegionParser according
 * to the region's Splits, and one styled WPF rectangle is placed per area. RectangleStyle is
 * applied to new rectangles and pushed onto existing ones when it changes, without rebuilding the
 * layout.
 */
using ZenriDex.Core.Regions;
using ZenriDex.Core.Settings;
using System.Drawing;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace ZenriDex.UI.Controls
{
    public partial class RegionPreview : UserControl
    {
        public static readonly DependencyProperty RegionProperty =
            DependencyProperty.Register("Region", typeof(SplitRegionConfiguration), typeof(RegionPreview),
                new PropertyMetadata(null, new PropertyChangedCallback(RegionChanged)));

        public static readonly DependencyProperty RectangleStyleProperty =
            DependencyProperty.Register("RectangleStyle", typeof(Style), typeof(RegionPreview),
                new PropertyMetadata(null, new PropertyChangedCallback(RectangleStyleChanged)));

        private readonly RegionParser _regionParser;

        public RegionPreview()
        {
            InitializeComponent();

            _regionParser = new RegionParser();
        }

        public SplitRegionConfiguration Region
        {
            get
            {
                return (SplitRegionConfiguration)GetValue(RegionProperty);
            }
            set
            {
                SetValue(RegionProperty, value);
            }
        }

        public Style RectangleStyle
        {
            get { return (Style)GetValue(RectangleStyleProperty); }
            set { SetValue(RectangleStyleProperty, value); }
        }

        private static void RegionChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (!(d is RegionPreview preview))
            {
                return;
            }

            // Clearing first keeps rectangles from an earlier Region from staying on the canvas
            // under the new layout.
            preview.Canvas.Children.Clear();

            // A cleared region leaves the preview empty.
            if (preview.Region == null)
            {
                return;
            }

            // Width and Height are truncated to whole pixels; for example a preview 200.7 wide is
            // divided as 200 wide.
            var rectangles = preview._regionParser.DivideAreaIntoRectangles(
                new Rectangle(0, 0, (int)preview.Width, (int)preview.Height),
                preview.Region.Splits);

            foreach (var area in rectangles)
            {
                var rectangle = new System.Windows.Shapes.Rectangle();
                Canvas.SetLeft(rectangle, area.Left);
                Canvas.SetTop(rectangle, area.Top);
                rectangle.Width = area.Width;
                rectangle.Height = area.Height;
                rectangle.Style = preview.RectangleStyle;
                preview.Canvas.Children.Add(rectangle);
            }

            // Height is rewritten to the lowest rectangle bottom, and that new Height becomes the
            // area divided on the next Region change.
            preview.Height = rectangles.Max(r => r.Bottom);
        }

        private static void RectangleStyleChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (!(d is RegionPreview preview))
            {
                return;
            }

            // Only Rectangle children are restyled; any other canvas children are left as they
            // are.
            foreach (var rectangle in preview.Canvas.Children.OfType<System.Windows.Shapes.Rectangle>())
            {
                rectangle.Style = preview.RectangleStyle;
            }
        }
    }
}
