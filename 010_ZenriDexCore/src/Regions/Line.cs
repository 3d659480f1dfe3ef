using System;
using System.Drawing;
using ZenriDex.Core.Settings;

namespace ZenriDex.Core.Regions
{
	public class Line
	{
		/// <summary>
		///     Initializes a new instance of the <see cref="Line" /> class.
		/// </summary>
		/// <param name="a">The first point.</param>
		/// <param name="b">The second point.</param>
		public Line(Point a, Point b)
		{
			A = a;
			B = b;
		}

		/// <summary>
		///     Initializes a new instance of the <see cref="Line" /> class.
		/// </summary>
		/// <param name="orientation">The orientation.</param>
		/// <param name="length">The length.</param>
		/// <param name="start">The start.</param>
		public Line(Orientation orientation, int length, Point start)
		{
			A = start;
			if (orientation == Orientation.Horizontal)
			{
				// Example: start (10,5), length 4 gives B (14,5); any non-Horizontal orientation
				// is treated as vertical.
				B = new Point(start.X + length, start.Y);
			}
			else
			{
				B = new Point(start.X, start.Y + length);
			}
		}

		public Point A { get; }

		public Point B { get; }

		#region Equatable

		public override int GetHashCode()
		{
			unchecked
			{
				// Order-sensitive, like Equals: swapped endpoints are a different line.
				return (A.GetHashCode() * 397) ^ B.GetHashCode();
			}
		}

		public override bool Equals(object obj)
		{
			if (obj is null)
			{
				return false;
			}

			if (ReferenceEquals(this, obj))
			{
				return true;
			}

			// Exact type match, so a subclass never equals a plain Line.
			if (obj.GetType() != GetType())
			{
				return false;
			}

			return Equals((Line) obj);
		}

		protected bool Equals(Line other)
		{
			return A.Equals(other.A) && B.Equals(other.B);
		}

		#endregion
	}
}
