/*
 * Attached integers set a Grid's columns and each child's cell. Setting Columns rebuilds the
 * grid's columns. Setting a cell value copies it onto the child's matching Grid property, then
 * adds auto-sized rows to the parent grid until the child fits. All five are registered the same
 * way, with 0 as the default.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace ZenriDex.UI.Layouts
{
    /// <summary>
    /// Lays out a Grid's children (such as the items of an ItemsControl) from attached values: Columns
    /// gives the grid that many equal columns; Row, Column, RowSpan and ColumnSpan place a child, and
    /// the grid gets rows, sized to their content, as far down as a child reaches.
    /// </summary>
    public static class GridLayout
    {
        /// <summary>
        /// Each change clears and recreates the columns, so 3 gives three equal star-sized columns,
        /// and 0 or less leaves none.
        /// </summary>
        public static readonly DependencyProperty ColumnsProperty = Register("Columns", (d, columns) =>
        {
            var grid = (Grid)d;
            grid.ColumnDefinitions.Clear();
            for (var i = 0; i < columns; i++)
            {
                grid.ColumnDefinitions.Add(new ColumnDefinition());
            }
        });

        public static readonly DependencyProperty RowProperty = Register("Row", (d, v) => Place(d, Grid.RowProperty, v));

        public static readonly DependencyProperty ColumnProperty = Register("Column", (d, v) => Place(d, Grid.ColumnProperty, v));

        /// <summary>
        /// Grid needs spans of at least 1, so 0 or -2 is set as 1.
        /// </summary>
        public static readonly DependencyProperty RowSpanProperty = Register("RowSpan", (d, v) => Place(d, Grid.RowSpanProperty, Math.Max(1, v)));

        public static readonly DependencyProperty ColumnSpanProperty = Register("ColumnSpan", (d, v) => Place(d, Grid.ColumnSpanProperty, Math.Max(1, v)));

        public static int GetColumns(DependencyObject d) => (int)d.GetValue(ColumnsProperty);

        public static void SetColumns(DependencyObject d, int value) => d.SetValue(ColumnsProperty, value);

        public static int GetRow(DependencyObject d) => (int)d.GetValue(RowProperty);

        public static void SetRow(DependencyObject d, int value) => d.SetValue(RowProperty, value);

        public static int GetColumn(DependencyObject d) => (int)d.GetValue(ColumnProperty);

        public static void SetColumn(DependencyObject d, int value) => d.SetValue(ColumnProperty, value);

        public static int GetRowSpan(DependencyObject d) => (int)d.GetValue(RowSpanProperty);

        public static void SetRowSpan(DependencyObject d, int value) => d.SetValue(RowSpanProperty, value);

        public static int GetColumnSpan(DependencyObject d) => (int)d.GetValue(ColumnSpanProperty);

        public static void SetColumnSpan(DependencyObject d, int value) => d.SetValue(ColumnSpanProperty, value);

        /// <summary>
        /// The callback runs only on a change. A child left at the default 0 never reaches Place
        /// and keeps Grid's own defaults.
        /// </summary>
        private static DependencyProperty Register(string name, Action<DependencyObject, int> changed) =>
            DependencyProperty.RegisterAttached(name, typeof(int), typeof(GridLayout),
                new PropertyMetadata(0, (d, e) => changed(d, (int)e.NewValue)));

        private static void Place(DependencyObject child, DependencyProperty property, int value)
        {
            child.SetValue(property, value);
            // Rows are added only when the child already has a Grid as its visual parent. Earlier,
            // the Grid property is set but no row is added.
            if (child is UIElement element && VisualTreeHelper.GetParent(element) is Grid grid)
            {
                // The child needs rows up to Grid row plus span. Row 2 with span 2 needs 4, so a
                // grid with 1 row gets 3 more. Rows are never removed here.
                while (grid.RowDefinitions.Count < Grid.GetRow(element) + Grid.GetRowSpan(element))
                {
                    grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
                }
            }
        }
    }
}
