/*
 * Describes a rectangle whose left, top, width and height are RelativeDimension values, parsed
 * from a comma-separated string and converted to pixel coordinates within a monitor's bounds.
 */
using System;
using System.Drawing;
using System.Linq;

namespace ZenriDex.Core.Regions
{
    public struct RelativeRectangle
    {
        public static RelativeRectangle Empty { get; } = new RelativeRectangle(new RelativeDimension(0, RelativeUnit.Pixels), new RelativeDimension(0, RelativeUnit.Pixels), new RelativeDimension(0, RelativeUnit.Pixels), new RelativeDimension(0, RelativeUnit.Pixels));

        public const double Third = 33.33333206176758;
        public const double TwoThirds = 66.66666412353516;
        public const double Half = 50;
        public const double Quarter = 25;

        public RelativeRectangle(RelativeDimension left, RelativeDimension top, RelativeDimension width, RelativeDimension height)
        {
            Left = left;
            Top = top;
            Width = width;
            Height = height;
        }

        public RelativeDimension Left { get; }

        public RelativeDimension Top { get; }

        public RelativeDimension Width { get; }

        public RelativeDimension Height { get; }

        /// <summary>
        /// Input must have exactly four comma-separated parts in the order left, top, width,
        /// height; a wrong count, or an ArgumentException from parsing any part, returns false with
        /// Empty.
        /// </summary>
        public static bool TryParse(string input, out RelativeRectangle output)
        {
            var split = input.Split(',');
            if (split.Length != 4)
            {
                output = RelativeRectangle.Empty;
                return false;
            }

            try
            {
                var values = split.Select(RelativeDimension.Parse).ToArray();
                output = new RelativeRectangle(values[0], values[1], values[2], values[3]);
                return true;
            }
            catch (ArgumentException)
            {
                output = RelativeRectangle.Empty;
                return false;
            }
        }

        /// <summary>
        /// Left and width are resolved against the monitor's width, top and height against its
        /// height; only the position is offset by the monitor's origin. If Left resolves to 100 on
        /// a monitor whose Left is 1920, the result starts at x = 2020.
        /// </summary>
        public Rectangle ToAbsolute(Rectangle monitorBounds)
        {
            return new Rectangle(
                monitorBounds.Left + Left.ToAbsolute(monitorBounds.Width),
                monitorBounds.Top + Top.ToAbsolute(monitorBounds.Height),
                Width.ToAbsolute(monitorBounds.Width),
                Height.ToAbsolute(monitorBounds.Height));
        }
    }
}
