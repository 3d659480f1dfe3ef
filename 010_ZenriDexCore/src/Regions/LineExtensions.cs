/*
 * Geometry helpers for Line segments: the distance from a point to the line through a segment, and
 * checks for whether two vertical or two horizontal segments sit on the same coordinate and share
 * part of their span.
 */
using System;
using System.Drawing;

namespace ZenriDex.Core.Regions
{
    public static class LineExtensions
    {
        public static double DistanceTo(this Line l, Point p)
        {
            // Gives the distance to the infinite line through A and B, not to the segment. For
            // A(0,0), B(10,0) and point (3,4), the numerator is 40 and the denominator is 10,
            // giving 4; point (20,4) also gives 4. When A equals B, the denominator is zero.
            var numerator = Math.Abs((l.B.Y - l.A.Y) * p.X - (l.B.X - l.A.X) * p.Y + l.B.X * l.A.Y - l.B.Y * l.A.X);
            var denominator = Math.Sqrt(Math.Pow(l.B.Y - l.A.Y, 2) + Math.Pow(l.B.X - l.A.X, 2));

            return numerator / denominator;
        }

        public static bool Overlaps(this Line one, Line other)
        {
            // Only pairs with the same orientation can overlap; mixed or diagonal pairs reach
            // false. Each span test takes A as the low end and B as the high end, and touching
            // ends count as overlap.
            if (one.IsVertical() && other.IsVertical())
            {
                if (one.A.X == other.A.X)
                {
                    if ((one.A.Y >= other.A.Y && (one.A.Y <= other.B.Y)) ||
                        (other.A.Y >= one.A.Y && (other.A.Y <= one.B.Y)))
                    {
                        return true;
                    }
                }
            }

            if (one.IsHorizontal() && other.IsHorizontal())
            {
                if (one.A.Y == other.A.Y)
                {
                    if ((one.A.X >= other.A.X && (one.A.X <= other.B.X)) ||
                        (other.A.X >= one.A.X && (other.A.X <= one.B.X)))
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        public static bool IsVertical(this Line l)
        {
            return l.A.X == l.B.X;
        }

        public static bool IsHorizontal(this Line l)
        {
            return l.A.Y == l.B.Y;
        }
    }
}
