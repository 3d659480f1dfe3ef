/*
 * Pairs a horizontal and a vertical RelativeDimension into a point that is resolved against a
 * rectangle, either as a position inside it or as a size. TryParse accepts numeric pairs separated
 * by a comma, a space or an x, as in "640x480", and falls back to placement words such as "top
 * left" or "center" drawn from the two keyword tables. ToPoint anchors negative values to the far
 * edge and checks that the result lies inside the rectangle, while ToSize scales without anchoring
 * or checks. Points are immutable and compared by value.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Text.RegularExpressions;

namespace ZenriDex.Core.Regions
{
    public class RelativePoint : IEquatable<RelativePoint>
    {
        /// <summary>
        /// Horizontal words map to percentages across the width; the centre synonyms also appear in
        /// VerticalKeywords, which TryParse uses to tell axis-specific words from shared ones.
        /// </summary>
        private static readonly IDictionary<string, RelativeDimension> HorizontalKeywords =
            new Dictionary<string, RelativeDimension>
            {
                {"left", new RelativeDimension(0, RelativeUnit.Percent)},
                {"center", new RelativeDimension(50, RelativeUnit.Percent)},
                {"centre", new RelativeDimension(50, RelativeUnit.Percent)},
                {"middle", new RelativeDimension(50, RelativeUnit.Percent)},
                {"right", new RelativeDimension(100, RelativeUnit.Percent)}
            };

        private static readonly IDictionary<string, RelativeDimension> VerticalKeywords =
            new Dictionary<string, RelativeDimension>
            {
                {"top", new RelativeDimension(0, RelativeUnit.Percent)},
                {"center", new RelativeDimension(50, RelativeUnit.Percent)},
                {"centre", new RelativeDimension(50, RelativeUnit.Percent)},
                {"middle", new RelativeDimension(50, RelativeUnit.Percent)},
                {"bottom", new RelativeDimension(100, RelativeUnit.Percent)}
            };

        /// <summary>
        /// Percent components must lie within -100 to 100, with negatives counting from the far
        /// edge in ToPoint; pixel components are not range-checked. ArgumentOutOfRangeException is
        /// an ArgumentException, so TryParse's catch turns an out-of-range percentage into a failed
        /// parse.
        /// </summary>
        public RelativePoint(RelativeDimension x, RelativeDimension y)
        {
            X = x;
            Y = y;
            if (x.Unit == RelativeUnit.Percent)
            {
                if (x.Number > 100 || x.Number < -100)
                {
                    throw new ArgumentOutOfRangeException(nameof(x));
                }
            }

            if (y.Unit == RelativeUnit.Percent)
            {
                if (y.Number > 100 || y.Number < -100)
                {
                    throw new ArgumentOutOfRangeException(nameof(y));
                }
            }
        }

        public RelativePoint(double x, RelativeUnit xUnit, double y, RelativeUnit yUnit) : this(new RelativeDimension(x, xUnit), new RelativeDimension(y, yUnit))
        {
        }

        public RelativePoint(double x, double y) : this(x, RelativeUnit.Pixels, y, RelativeUnit.Pixels)
        {
        }

        public RelativeDimension X { get; }

        public RelativeDimension Y { get; }

        /// <summary>
        /// The default comparer handles nulls before calling Equals, so two null references compare
        /// equal and null never equals a point.
        /// </summary>
        public static bool operator ==(RelativePoint point1, RelativePoint point2)
        {
            return EqualityComparer<RelativePoint>.Default.Equals(point1, point2);
        }

        public static bool operator !=(RelativePoint point1, RelativePoint point2)
        {
            return !(point1 == point2);
        }

        public static bool TryParse(string input, out RelativePoint point)
        {
            if (input == null)
            {
                input = string.Empty;
            }

            // Lowercasing lets mixed-case input such as "Top Left" match the lowercase keyword
            // tables.
            input = input.ToLowerInvariant();

            if (!input.Contains(",") && input.Contains("x"))
            {
                // Rewrites forms such as "640x480" or "10px x 20%" to "640,480" and "10px,20%";
                // only whole integers with an optional px or % suffix match, and text that does
                // not match is left unchanged.
                input = Regex.Replace(input, @"(-?\d+(?:px|%)?)\s*x\s*(-?\d+(?:px|%)?)", "$1,$2", RegexOptions.IgnoreCase | RegexOptions.Singleline);
            }

            try
            {
                // The first part always goes through the horizontal table and the second through
                // the vertical one, so "left, top" parses here, but "top, left" throws at "top"
                // and skips straight past the space split to the keyword scan, which still reads
                // it as left and top.
                var split = input.Split(',').Select(l => l.Trim()).ToList();
                if (split.Count == 2)
                {
                    var x = RelativeDimension.Parse(split[0], HorizontalKeywords);
                    var y = RelativeDimension.Parse(split[1], VerticalKeywords);
                    point = new RelativePoint(x, y);
                    return true;
                }

                // Reached only when the comma split did not give exactly two parts; splitting on
                // single spaces means doubled spaces produce empty parts and fail the count check.
                split = input.Split(' ').Select(l => l.Trim()).ToList();
                if (split.Count == 2)
                {
                    var x = RelativeDimension.Parse(split[0], HorizontalKeywords);
                    var y = RelativeDimension.Parse(split[1], VerticalKeywords);
                    point = new RelativePoint(x, y);
                    return true;
                }
            }
            catch (ArgumentException)
            {
            }

            // Any parse failure above, including an out-of-range percentage, lands here without
            // rethrowing; a lone "center" means the middle on both axes.
            if (input == "center")
            {
                point = new RelativePoint(50, RelativeUnit.Percent, 50, RelativeUnit.Percent);
                return true;
            }

            // OrderBy is stable and sorts false before true, so words unique to one axis are tried
            // before the shared centre words: "top left" picks left and top, while "center left"
            // picks left and center. Matching is by substring anywhere in the input, and both axes
            // must find a word.
            var horizontalKeyword = HorizontalKeywords.Keys.OrderBy(k => VerticalKeywords.ContainsKey(k)).FirstOrDefault(k => input.Contains(k));
            var verticalKeyword = VerticalKeywords.Keys.OrderBy(k => HorizontalKeywords.ContainsKey(k)).FirstOrDefault(k => input.Contains(k));
            if (verticalKeyword != null && horizontalKeyword != null)
            {
                point = new RelativePoint(HorizontalKeywords[horizontalKeyword], VerticalKeywords[verticalKeyword]);
                return true;
            }

            // On failure the output is Zero, zero pixels on both axes.
            point = Zero;
            return false;
        }

        /// <summary>
        /// A negative component counts back from the right or bottom edge: with Left 10 and Width
        /// 100 (Right 110), an X of -5px gives 110-5 = 105, and -50% gives -49.5 rounded away from
        /// zero to -50, so 60. The result must fall in [Left, Right) and [Top, Bottom), otherwise
        /// ArgumentException is thrown.
        /// </summary>
        public virtual Point ToPoint(Rectangle r)
        {
            var x = (X.Number < 0 ? r.Right : r.Left) + X.ToAbsolute(r.Width);
            var y = (Y.Number < 0 ? r.Bottom : r.Top) + Y.ToAbsolute(r.Height);

            if (x >= r.Right || x < r.Left || y >= r.Bottom || y < r.Top)
            {
                throw new ArgumentException("Coordinate falls outside rectangle");
            }

            return new Point(x, y);
        }

        /// <summary>
        /// Scales each axis by ToAbsolute with no edge anchoring or bounds check, so 100% of a
        /// width of 100 gives 99 and negative values yield negative sizes.
        /// </summary>
        public virtual Size ToSize(Rectangle r)
        {
            var width = X.ToAbsolute(r.Width);
            var height = Y.ToAbsolute(r.Height);

            return new Size(width, height);
        }

        public static RelativePoint Zero { get; } = new RelativePoint(0, 0);

        public override int GetHashCode()
        {
            // Multiplication binds before XOR, so X's hash is scaled by 397 before Y's hash is
            // mixed in.
            return X.GetHashCode() * 397 ^ Y.GetHashCode();
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as RelativePoint);
        }

        public bool Equals(RelativePoint other)
        {
            return other != null && X.Equals(other.X) && Y.Equals(other.Y);
        }
    }
}
