using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using MahApps.Metro.Controls;
using ZenriDex.UI.ViewModels;

namespace ZenriDex.UI.Controls
{
    public partial class DivisibleGrid : UserControl, INotifyPropertyChanged
    {
        /// <summary>
        /// initialize a child grid
        /// </summary>
        /// <param name="parent"></param>
        public DivisibleGrid(DivisibleGrid parent)
            : this()
        {
            // The parent link lets IsModified climb the tree; the parameterless constructor has
            // already built the unsplit layout.
            this._parent = parent;
        }

        ///
        /// Initialize an empty grid
        /// 
        public DivisibleGrid()
        {
            this.InitializeComponent();
            // Starts unsplit: clears all four docking panels and leaves Child1 and Child2 null.
            this.Setup(null);
        }

        public event PropertyChangedEventHandler? PropertyChanged;
        public static readonly DependencyProperty SplitOrientationProperty = DependencyProperty.Register(
            "SplitOrientation", typeof(Orientation?), typeof(DivisibleGrid));

        public static readonly DependencyProperty HandleCompensationProperty = DependencyProperty.Register(
            "HandleCompensation", typeof(Size), typeof(DivisibleGrid));

        public static readonly DependencyProperty PhysicalSizeProperty = DependencyProperty.Register(
            "PhysicalSize", typeof(Size), typeof(DivisibleGrid));

        public static readonly DependencyPropertyKey LogicalSizePropertyKey = DependencyProperty.RegisterReadOnly(
            "LogicalSize", typeof(Size), typeof(DivisibleGrid),
            new FrameworkPropertyMetadata(default(Size), FrameworkPropertyMetadataOptions.None));

        public static readonly DependencyProperty LogicalSizeProperty = LogicalSizePropertyKey.DependencyProperty;

        public static readonly DependencyProperty ScaleFactorProperty = DependencyProperty.Register(
            "ScaleFactor", typeof(double), typeof(DivisibleGrid), new PropertyMetadata(1d));

        public static readonly DependencyProperty IsModifiedProperty = DependencyProperty.Register(
            "IsModified", typeof(bool), typeof(DivisibleGrid), new PropertyMetadata(false));

        private readonly DivisibleGrid? _parent;

        private static readonly int MinWindowWidth = Convert.ToInt32(SystemParameters.MinimumWindowWidth);
        private static readonly int MinWindowHeight = Convert.ToInt32(SystemParameters.MinimumWindowHeight);
        private Size? _requiredSize = default;

        /// <summary>
        /// Gets or sets a value indicating whether this instance is modified.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is modified; otherwise, <c>false</c>.
        /// </value>
        public bool IsModified
        {
            get => (bool) GetValue(IsModifiedProperty);
            set
            {
                SetValue(IsModifiedProperty, value);
                // Only true propagates upward, so clearing a child never clears a parent that
                // another child has modified.
                if (_parent is not null && value)
                {
                    _parent.IsModified = true;
                }
            }
        }

        /// <summary>
        /// Where do you want to divide the window? <c>Orientation.Horizontal</c>: window is divided left and right;
        /// <c>Orientation.Vertical</c>: Window is divided top and bottom
        /// </summary>
        /// <value>
        /// The orientation.
        /// </value>
        public Orientation? SplitOrientation
        {
            get => (Orientation?) this.GetValue(SplitOrientationProperty);
            set
            {
                if (value != this.SplitOrientation)
                {
                    // The cached minimum size belongs to the old layout and must be dropped before
                    // the new children exist.
                    this._requiredSize = default;
                    this.SetValue(SplitOrientationProperty, value);
                    // Setup replaces both children with new unsplit grids, so any deeper layout
                    // under this grid is discarded on every orientation change.
                    this.Setup(value);
                    this.OnPropertyChanged("Child1");
                    this.OnPropertyChanged("Child2");
                    this.OnPropertyChanged("RequiredSize");
                }
            }
        }

        /// <summary>
        ///Converts the region of this element to a list of rectangles, starting in the upper left
        ///with the smallest subdivision
        /// </summary>
        /// <value>
        /// The rectangles.
        /// </value>
        public IEnumerable<Rect> Rectangles
        {
            get
            {
                if (this.SplitOrientation is null)
                {
                    // Unsplit grids report one rectangle at their own origin; callers get
                    // coordinates relative to this grid.
                    return new[] { new Rect(new Point(0, 0), this.PhysicalSize) };
                }

                var result = new List<Rect>();
                // Child1 comes first and keeps its coordinates; Child2 is shifted by Child1's
                // physical width or height. For example, Child1 960 wide moves a Child2 rectangle
                // at X 0 to X 960.
                result.AddRange(this.Child1.Rectangles);

                if (this.SplitOrientation == Orientation.Horizontal)
                {
                    result.AddRange(this.Child2.Rectangles.Select(r =>
                        new Rect(r.X + this.Child1.PhysicalSize.Width, r.Y, r.Width, r.Height)));
                }
                else
                {
                    result.AddRange(this.Child2.Rectangles.Select(r =>
                        new Rect(r.X, r.Y + this.Child1.PhysicalSize.Height, r.Width, r.Height)));
                }

                return result;
            }
        }

        /// <summary>
        /// Size of parents windows (0, if top element), which this element is requested to subtract from its layoutsize
        /// </summary>
        /// <value>
        /// The handle compensation.
        /// </value>
        public Size HandleCompensation
        {
            get => (Size) this.GetValue(HandleCompensationProperty);
            set => this.SetValue(HandleCompensationProperty, value);
        }

        /// <summary>
        /// The factor between logical and physical sizes.
        /// </summary>
        /// <value>
        /// The scale factor.
        /// </value>
        public double ScaleFactor
        {
            get => (double) this.GetValue(ScaleFactorProperty);
            set => this.SetValue(ScaleFactorProperty, value);
        }

        /// <summary>
        /// Gets the logical size of the element
        /// </summary>
        /// <value>
        /// The size of the logical.
        /// </value>
        public Size LogicalSize
        {
            get => (Size) this.GetValue(LogicalSizeProperty);
            protected set => this.SetValue(LogicalSizePropertyKey, value);
        }

        /// <summary>
        /// Determines whether this instance can split horizontal.
        /// </summary>
        /// <returns>
        /// <c>true</c> if this instance can split horizontal; otherwise, <c>false</c>.
        /// </returns>
        public bool CanSplitHorizontal => this.PhysicalSize.Width >= 2 * MinWindowWidth;

        /// <summary>
        /// Determines whether this instance can split vertical.
        /// </summary>
        /// <returns>
        /// <c>true</c> if this instance can split vertical; otherwise, <c>false</c>.
        /// </returns>
        public bool CanSplitVertical => this.PhysicalSize.Height >= 2 * MinWindowHeight;

        /// <summary>
        /// Gets a value indicating whether [show hints].
        /// </summary>
        /// <value>
        /// <c>true</c> if [show hints]; otherwise, <c>false</c>.
        /// </value>
        public bool ShouldShowHints => this.SplitOrientation == Orientation.Horizontal
                                      && !VisualTreeHelper2.FindParents<DivisibleGrid>(this)
                                          .Any(g => g.SplitOrientation == Orientation.Horizontal);

        /// <summary>
        /// Gets a value indicating whether [show scaling hint].
        /// </summary>
        /// <value>
        /// <c>true</c> if [show scaling hint]; otherwise, <c>false</c>.
        /// </value>
        public bool ShowScalingHint => ScaleFactor != 1;

        /// <summary>
        /// Physical Size of element
        /// </summary>
        /// <value>
        /// The size of the physical.
        /// </value>
        public Size PhysicalSize
        {
            get => (Size) this.GetValue(PhysicalSizeProperty);
            set => this.SetValue(PhysicalSizeProperty, value);
        }

        /// <summary>
        /// Gets the minimum size
        /// </summary>
        /// <value>
        /// The size of the required.
        /// </value>
        public Size RequiredSize
        {
            get
            {
                // The cache is cleared only when SplitOrientation changes, so a later
                // HandleCompensation change does not alter an already computed value.
                if (this._requiredSize.HasValue)
                {
                    return this._requiredSize.Value;
                }

                // Side-by-side children add widths and take the taller height; stacked children do
                // the reverse.
                if (this.SplitOrientation == Orientation.Horizontal)
                {
                    this._requiredSize = new Size(
                        this.Child1.RequiredSize.Width +
                        this.Child2.RequiredSize.Width,
                        Math.Max(
                            this.Child1.RequiredSize.Height,
                            this.Child2.RequiredSize.Height));
                }
                else if (this.SplitOrientation == Orientation.Vertical)
                {
                    this._requiredSize = new Size(
                        Math.Max(
                            this.Child1.RequiredSize.Width,
                            this.Child2.RequiredSize.Width),
                        this.Child1.RequiredSize.Height +
                        this.Child2.RequiredSize.Height);
                }
                else
                {
                    // Leaf minimum is the system minimum window size less this pane's share of
                    // divider space.
                    var compensation = this.HandleCompensation;
                    this._requiredSize =
                        new Size(MinWindowWidth - compensation.Width, MinWindowHeight - compensation.Height);
                }

                return this._requiredSize.Value;
            }
        }

        /// <summary>
        /// First window (0,0 -&gt; Split)
        /// </summary>
        /// <value>
        /// The child1.
        /// </value>
        public DivisibleGrid? Child1 { get; private set; }

        /// <summary>
        /// Second window (Split -&gt; width/height)
        /// </summary>
        /// <value>
        /// The child2.
        /// </value>
        public DivisibleGrid? Child2 { get; private set; }

        /// <summary>
        /// Size of dividers in physical size
        /// </summary>
        /// <value>
        /// The size of the divider.
        /// </value>
        public int DividerSize => 8;

        protected override Size MeasureOverride(Size constraint)
        {
            // Sizes are recomputed on every measure pass, before the base layout runs.
            this.CalculateSize(constraint);

            return base.MeasureOverride(constraint);
        }

        /// <summary>
        /// Allows to access the distance from start of the configuration view edge,
        /// only valid if the configuration view is split
        /// </summary>
        /// <returns>
        /// A value between 0.0 and 1.0 for the percentage to be taken by the first child.
        ///  Default is 0.5
        ///  </returns>
        public double? Distance
        {
            get
            {
                if (this.SplitOrientation == Orientation.Horizontal)
                {
                    // Half the divider is added so the split point sits at the divider's centre.
                    // For example, a left pane 396 wide in an 800-wide grid gives (396 + 4) / 800
                    // = 0.5.
                    return (this.Left.ActualWidth + this.DividerSize / 2d) / this.ActualWidth;
                }

                if (this.SplitOrientation == Orientation.Vertical)
                {
                    return (this.Top.ActualHeight + this.DividerSize / 2d) / this.ActualHeight;
                }

                // Unsplit grids have no distance and return null.
                return default;
            }

            set
            {
                if (value == null)
                {
                    // Null leaves the current proportions untouched, which is what an unsplit
                    // saved region supplies.
                    return;
                }

                if (value >= 1 || value <= 0)
                {
                    // Values outside the open range (0, 1) fall back to an even split.
                    value = 0.5f;
                }

                using (this.Dispatcher.DisableProcessing())
                {
                    if (this.SplitOrientation == Orientation.Horizontal)
                    {
                        // Star widths take the fraction and its remainder, so 0.3 gives a 3:7
                        // share of the space left beside the Auto divider column.
                        this.LayoutRoot.ColumnDefinitions[0].Width =
                            new GridLength((double) value, GridUnitType.Star);
                        this.LayoutRoot.ColumnDefinitions[2].Width =
                            new GridLength(1 - (double) value, GridUnitType.Star);
                    }

                    if (this.SplitOrientation == Orientation.Vertical)
                    {
                        this.LayoutRoot.RowDefinitions[0].Height = new GridLength((double) value, GridUnitType.Star);
                        this.LayoutRoot.RowDefinitions[2].Height =
                            new GridLength(1 - (double) value, GridUnitType.Star);
                    }
                }
            }
        }

        protected virtual void OnPropertyChanged(string? propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        private void Setup(Orientation? value)
        {
            using (this.Dispatcher.DisableProcessing())
            {
                if (value == null)
                {
                    this.Left.Children.Clear();
                    this.Right.Children.Clear();
                    this.Top.Children.Clear();
                    this.Bottom.Children.Clear();
                    this.Child1 = null;
                    this.Child2 = null;
                    return;
                }

                // Children copy ScaleFactor once here; a later change on this grid does not reach
                // existing children.
                this.Child1 = new DivisibleGrid(this) { ScaleFactor = this.ScaleFactor };
                this.Child2 = new DivisibleGrid(this) { ScaleFactor = this.ScaleFactor };

                // The other pair of panels may still hold the children of the previous orientation.
                if (value == Orientation.Horizontal)
                {
                    this.Top.Children.Clear();
                    this.Bottom.Children.Clear();
                    this.Left.Children.Add(this.Child1);
                    this.Right.Children.Add(this.Child2);
                }
                else if (value == Orientation.Vertical)
                {
                    this.Left.Children.Clear();
                    this.Right.Children.Clear();
                    this.Top.Children.Add(this.Child1);
                    this.Bottom.Children.Add(this.Child2);
                }

                // Children are in the visual tree only after the panel adds above, so compensation
                // must be assigned after them.
                this.RecalculateChildrenCompensation();
            }
        }

        private void SplitClick(object sender, RoutedEventArgs e)
        {
            var button = sender as Button;
            // Any button other than one tagged for vertical splits left and right.
            this.SplitOrientation =
                button?.Tag.ToString().ToLowerInvariant() == "orientation.vertical"
                    ? Orientation.Vertical
                    : Orientation.Horizontal;

            this.IsModified = true;
        }

        private void JoinClick(object sender, RoutedEventArgs e)
        {
            this.SplitOrientation = null;
            this.IsModified = true;
        }

        private void RecalculateChildrenCompensation()
        {
            if (this.SplitOrientation == null)
            {
                return;
            }

            var compensation = this.HandleCompensation;

            foreach (var child in this.FindChildren<DivisibleGrid>())
            {
                if (child.Parent == this.Left || child.Parent == this.Right)
                {
                    // Each side takes half of the inherited width compensation plus this divider.
                    // For example, top level 0 with an 8 divider gives each child 4; a grandchild
                    // then gets (4 + 8) / 2 = 6.
                    child.HandleCompensation = new Size((compensation.Width + this.DividerSize) / 2, compensation.Height);
                }
                else
                {
                    child.HandleCompensation = new Size(compensation.Width, (compensation.Height + this.DividerSize) / 2);
                }
            }
        }

        private void CalculateSize(Size size)
        {
            var compensation = this.HandleCompensation;

            // Logical size adds back the divider share this pane gives up, rounded to whole units;
            // physical size scales that by ScaleFactor. For example, 396 + 4 at factor 1.5 gives
            // 600.
            this.LogicalSize = new Size(
                Math.Round(size.Width + compensation.Width),
                Math.Round(size.Height + compensation.Height));

            this.PhysicalSize = new Size(this.LogicalSize.Width * this.ScaleFactor,
                this.LogicalSize.Height * this.ScaleFactor);
            // These are plain CLR properties derived from PhysicalSize, so bindings see new values
            // only through these notifications.
            this.OnPropertyChanged(nameof(this.CanSplitHorizontal));
            this.OnPropertyChanged(nameof(this.CanSplitVertical));
            this.OnPropertyChanged(nameof(this.RequiredSize));
        }

        /// <summary>
        /// After splitter moved, mark changed and allow modification to propagate
        /// up to the parent control
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.Windows.Controls.Primitives.DragCompletedEventArgs"/> instance containing the event data.</param>
        private void DragCompleted(object sender, System.Windows.Controls.Primitives.DragCompletedEventArgs e)
        {
            // Any finished splitter drag marks the layout changed, through the parent chain up to
            // the root.
            this.IsModified = true;
        }
    }
}
