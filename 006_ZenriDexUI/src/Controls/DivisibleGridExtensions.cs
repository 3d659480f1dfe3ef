/*
 * Converts a DivisibleGrid tree to and from the Split model. AsRegion walks the tree depth first
 * and returns null for each unsplit grid. ApplyRegion rebuilds the tree top down: it sets each
 * grid's orientation, recurses into the children, then restores the divider position and clears
 * the modified flag.
 */
using ZenriDex.Core.Settings;

namespace ZenriDex.UI.Controls
{
    public static class DivisibleGridExtensions
    {
        /// <summary>
        ///     Save current window to a region ready for serializing
        /// </summary>
        public static Split? AsRegion(this DivisibleGrid grid)
        {
            if (grid.SplitOrientation != null)
            {
                // Distance is read from the rendered panel sizes, so it reflects the current
                // layout.
                return new Split
                {
                    Orientation = (ZenriDex.Core.Settings.Orientation?) grid.SplitOrientation,
                    Distance = grid.Distance,
                    Child1 = grid.Child1.AsRegion(), Child2 = grid.Child2.AsRegion()
                };
            }
            
            return null;
        }

        /// <summary>
        /// Apply window layout from saved region
        /// </summary>
        /// <param name="grid">The grid.</param>
        /// <param name="region">The region.</param>
        public static void ApplyRegion(this DivisibleGrid grid, Split? region)
        {
            if (region == null)
            {
                grid.SplitOrientation = null;
                grid.IsModified = false;
                return;
            }

            // The orientation setter only acts when the value differs; on a change it replaces
            // both children with fresh grids, which is why the children are applied after this
            // line.
            grid.SplitOrientation = (System.Windows.Controls.Orientation?) region.Orientation;

            if (region.Orientation != null)
            {
                grid.Child1.ApplyRegion(region.Child1);
                grid.Child2.ApplyRegion(region.Child2);
                // A null Distance leaves the star sizes as they are, and values outside the open
                // range 0 to 1 fall back to 0.5.
                grid.Distance = region.Distance;
            }

            // The IsModified setter passes only true up to the parent, so this grid must be reset
            // itself.
            grid.IsModified = false;
        }
    }
}
