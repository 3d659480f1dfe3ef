/*
 * Cuts a rectangle into smaller rectangles by walking a tree of Split settings.
 * DivideAreaIntoRectangles splits the area at a fraction of its width or height and hands each
 * half, with its child split, to GetChildren. GetChildren drops zero-size halves, returns a half
 * whole when it has no child, and otherwise recurses back into DivideAreaIntoRectangles.
 */
using ZenriDex.Core.Native;
using System;
using System.Collections.Generic;
using System.Drawing;

namespace ZenriDex.Core.Regions
{
    public class RegionParser
    {
        public RegionParser()
        {
        }


        public IList<Rectangle> DivideAreaIntoRectangles(Rectangle area, ZenriDex.Core.Settings.Split split)
        {
            var rectangles = new List<Rectangle>();
            // A Distance outside the open range 0 to 1, or a missing orientation or distance,
            // makes the area a leaf returned unchanged.
            if (split == null || split.Orientation == null || split.Distance == null || split.Distance <= 0 || split.Distance >= 1)
            {
                // Done, presumably reached a leaf
                rectangles.Add(area);
                return rectangles;
            }

            if (split.Orientation == ZenriDex.Core.Settings.Orientation.Horizontal)
            {
                // Math.Round rounds halves to even: an area 101 wide at Distance 0.5 gives 50.5,
                // so splitX is 50, the left part is 50 wide and the right part 51.
                int splitX = Convert.ToInt32(Math.Round(area.Width * split.Distance.Value));

                // Left
                var left = Rectangle.FromLTRB(area.Left, area.Top, area.Left + splitX, area.Bottom);
                rectangles.AddRange(GetChildren(left, split.Child1));

                // Right
                var right = Rectangle.FromLTRB(area.Left + splitX, area.Top, area.Right, area.Bottom);
                rectangles.AddRange(GetChildren(right, split.Child2));
            }

            if (split.Orientation == ZenriDex.Core.Settings.Orientation.Vertical)
            {
                int splitY = Convert.ToInt32(Math.Round(area.Height * split.Distance.Value));

                // Top
                var top = Rectangle.FromLTRB(area.Left, area.Top, area.Right, area.Top + splitY);
                rectangles.AddRange(GetChildren(top, split.Child1));

                // Bottom part
                var bottom = Rectangle.FromLTRB(area.Left, area.Top + splitY, area.Right, area.Bottom);
                rectangles.AddRange(GetChildren(bottom, split.Child2));
            }

            return rectangles;
        }

        private IEnumerable<Rectangle> GetChildren(Rectangle area, ZenriDex.Core.Settings.Split split)
        {
            if (area.Height == 0 || area.Width == 0)
            {
                return new Rectangle[] { };
            }

            if (split == null)
            {
                return new[] { area };
            }

            return DivideAreaIntoRectangles(area, split);
        }
    }
}
