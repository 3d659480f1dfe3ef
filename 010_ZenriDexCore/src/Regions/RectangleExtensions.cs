/*
 * Rectangle helpers for layout logic. They cover borders as line segments or zero-thickness edge
 * rectangles, the centre, the distance from a point, and the overlap area. The InDirection filters
 * select the candidates lying up, down, left or right of a coordinate, point or rectangle, and
 * with no direction they rank intersecting rectangles by shared area.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using ZenriDex.Core.Keyboard;
using ZenriDex.Core.Settings;

namespace ZenriDex.Core.Regions
{
    public static class RectangleExtensions
    {
        /// <summary>
        /// Yields top, left, bottom and right, in that order. removeEnds trims each end by that
        /// many pixels: for Left 0, Top 0, Right 100 and removeEnds 5, the top line runs from (5,0)
        /// to (95,0).
        /// </summary>
        public static IEnumerable<Line> GetBorders(this Rectangle rectangle, int removeEnds = 0)
        {
            yield return new Line(
                new Point(rectangle.Left + removeEnds, rectangle.Top),
                new Point(rectangle.Right - removeEnds, rectangle.Top));
            yield return new Line(
                new Point(rectangle.Left, rectangle.Top + removeEnds),
                new Point(rectangle.Left, rectangle.Bottom - removeEnds));
            yield return new Line(
                new Point(rectangle.Left + removeEnds, rectangle.Bottom),
                new Point(rectangle.Right - removeEnds, rectangle.Bottom));
            yield return new Line(
                new Point(rectangle.Right, rectangle.Top + removeEnds),
                new Point(rectangle.Right, rectangle.Bottom - removeEnds));
        }

        /// <summary>
        /// Same order as GetBorders, but each edge is a rectangle of zero height (top, bottom) or
        /// zero width (left, right).
        /// </summary>
        public static IEnumerable<Rectangle> ToEdges(this Rectangle rectangle)
        {
            yield return Rectangle.FromLTRB(rectangle.Left, rectangle.Top, rectangle.Right, rectangle.Top);
            yield return Rectangle.FromLTRB(rectangle.Left, rectangle.Top, rectangle.Left, rectangle.Bottom);
            yield return Rectangle.FromLTRB(rectangle.Left, rectangle.Bottom, rectangle.Right, rectangle.Bottom);
            yield return Rectangle.FromLTRB(rectangle.Right, rectangle.Top, rectangle.Right, rectangle.Bottom);
        }

        /// <summary>
        /// Integer division rounds toward zero, so Left 0 with Width 5 gives a centre X of 2.
        /// </summary>
        public static Point GetCenter(this Rectangle rectangle)
            => new Point(rectangle.Left + rectangle.Width / 2, rectangle.Top + rectangle.Height / 2);

        /// <summary>
        /// Zero when the point is inside or on the boundary. For a rectangle 0..10 on both axes and
        /// point (13,14): dx is 3, dy is 4, and the result is 5.
        /// </summary>
        public static double GetDistance(this Rectangle rectangle, Point point)
        {
            int dx = Math.Max(0, Math.Max(rectangle.Left - point.X, point.X - rectangle.Right));
            int dy = Math.Max(0, Math.Max(rectangle.Top - point.Y, point.Y - rectangle.Bottom));
            return Math.Sqrt(dx * dx + dy * dy);
        }

        internal static int GetArea(this Rectangle rectangle) => rectangle.Width * rectangle.Height;

        /// <summary>
        /// Rectangle is a struct, so this returns a copy; Intersect below then changes that copy
        /// rather than the rectangle being ranked.
        /// </summary>
        internal static Rectangle Clone(this Rectangle rectangle) => rectangle;
        
        internal static IEnumerable<Rectangle> InDirection(
            this IEnumerable<Rectangle> rectangles,
            int from,
            Direction direction)
        {
            // Keeps rectangles lying wholly beyond the coordinate. Every direction other than Up,
            // Down or Left, None included, is treated as Right. The result is a lazy Where query.
            switch (direction)
            {
                case Direction.Up:
                    return rectangles.Where(r => r.Bottom <= from);
                case Direction.Down:
                    return rectangles.Where(r => r.Top >= from);
                case Direction.Left:
                    return rectangles.Where(r => r.Right <= from);
                default:
                    return rectangles.Where(r => r.Left >= from);
            }
        }

        internal static IEnumerable<Rectangle> InDirection(
            this IEnumerable<Rectangle> rectangles,
            Point from,
            Direction direction)
        {
            // Like the int overload, but Y is the reference for Up and Down and X for Left and
            // Right.
            switch (direction)
            {
                case Direction.Up:
                    return rectangles.Where(r => r.Bottom <= from.Y);
                case Direction.Down:
                    return rectangles.Where(r => r.Top >= from.Y);
                case Direction.Left:
                    return rectangles.Where(r => r.Right <= from.X);
                default:
                    return rectangles.Where(r => r.Left >= from.X);
            }
        }

        internal static IEnumerable<Rectangle> InDirection(
            this IEnumerable<Rectangle> rectangles,
            Rectangle from,
            Direction direction)
        {
            // Both edges must be no further back than the reference rectangle, so partial overlaps
            // pass. A rectangle equal to from passes in all four directions.
            switch (direction)
            {
                case Direction.Up:
                    return rectangles.Where(r => r.Bottom <= from.Bottom && r.Top <= from.Top);
                case Direction.Down:
                    return rectangles.Where(r => r.Top >= from.Top && r.Bottom >= from.Bottom);
                case Direction.Left:
                    return rectangles.Where(r => r.Right <= from.Right && r.Left <= from.Left);
                case Direction.Right:
                    return rectangles.Where(r => r.Left >= from.Left && r.Right >= from.Right);
                case Direction.None:
                default:
                    // Only rectangles that intersect from are kept, largest shared area first.
                    return rectangles
                        .Where(r => r.IntersectsWith(from))
                        .OrderByDescending(r => {
                            var intersection = r.Clone();
                            intersection.Intersect(from);

                            return intersection.GetArea();
                        });
            }
        }
    }
}
