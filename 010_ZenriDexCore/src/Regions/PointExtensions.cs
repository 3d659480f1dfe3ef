/*
 * Computes the Euclidean distance between two integer points as a double; for example, (0,0) to
 * (3,4) gives 5.
 */
using System;
using System.Drawing;

namespace ZenriDex.Core.Regions
{
    public static class PointExtensions
    {
        public static double Distance(this Point pointA, Point pointB)
        {
            return Math.Sqrt(Math.Pow(pointA.X - pointB.X, 2) + Math.Pow(pointA.Y - pointB.Y, 2));
        }
    }
}
