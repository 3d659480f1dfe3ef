/*
 * Represents one coordinate or length as a number paired with a unit, either pixels or a
 * percentage, and turns text such as "25%" or "10px" into that value. Parsing goes through
 * TryParse, which the throwing Parse and the keyword-aware Parse overload both build on, and
 * ToAbsolute later resolves the value against a concrete size. Equality, hashing and ToString all
 * work from the Number and Unit pair.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

namespace ZenriDex.Core.Regions
{
    public struct RelativeDimension : IEquatable<RelativeDimension>
    {
        /// <summary>
        /// Zero is zero pixels, and TryParse also leaves it in its output when parsing fails.
        /// </summary>
        public static RelativeDimension Zero { get; } = new RelativeDimension(0, RelativeUnit.Pixels);

        public RelativeDimension(double number, RelativeUnit unit)
        {
            Number = number;
            Unit = unit;
        }

        public double Number { get; }

        public RelativeUnit Unit { get; }

        public static bool operator ==(RelativeDimension dimension1, RelativeDimension dimension2)
        {
            return dimension1.Equals(dimension2);
        }

        public static bool operator !=(RelativeDimension dimension1, RelativeDimension dimension2)
        {
            return !(dimension1 == dimension2);
        }

        /// <summary>
        /// Lookup uses the passed dictionary's own key comparison; any input not found falls
        /// through to numeric parsing, which throws on text it cannot read.
        /// </summary>
        public static RelativeDimension Parse(string input, IDictionary<string, RelativeDimension> keywords)
        {
            if (keywords.ContainsKey(input))
            {
                return keywords[input];
            }
            
            return Parse(input);
        }
        
        public static bool TryParse(string input, out RelativeDimension output)
        {
            // Only a trailing % selects percent; input must not be null, since EndsWith is called
            // on it directly.
            var isPercent = input.EndsWith("%");
            var numberFormat = CultureInfo.InvariantCulture.NumberFormat;
            if (isPercent)
            {
                // Copies the invariant culture's percent settings into the currency fields so that
                // NumberStyles.Currency accepts the % sign as if it were a currency symbol, so
                // "12.5%" reads as 12.5 with unit Percent.
                var percentFormat = new NumberFormatInfo
                {
                    CurrencyDecimalDigits = numberFormat.PercentDecimalDigits,
                    CurrencyDecimalSeparator = numberFormat.PercentDecimalSeparator,
                    CurrencyGroupSeparator = numberFormat.PercentGroupSeparator,
                    CurrencyGroupSizes = numberFormat.PercentGroupSizes,
                    CurrencyNegativePattern = numberFormat.PercentNegativePattern,
                    CurrencyPositivePattern = numberFormat.PercentPositivePattern,
                    CurrencySymbol = numberFormat.PercentSymbol
                };

                if (double.TryParse(input, NumberStyles.Currency, percentFormat, out var number))
                {
                    output = new RelativeDimension(number, RelativeUnit.Percent);
                    return true;
                }
            }
            else
            {
                // TrimEnd strips every trailing p or x in any order, so "10px", "10" and "10xp"
                // all reach double.TryParse as "10".
                input = input.TrimEnd(new[] {'p', 'x'});
                if (double.TryParse(input, NumberStyles.Number, numberFormat, out var number))
                {
                    output = new RelativeDimension(number, RelativeUnit.Pixels);
                    return true;
                }
            }

            output = Zero;
            return false;
        }

        public static RelativeDimension Parse(string input)
        {
            if (TryParse(input, out var output))
            {
                return output;
            }

            // This is an ArgumentException, which RelativePoint.TryParse catches so that it can
            // try its keyword fallback.
            throw new ArgumentException("Could not parse number as a relative number.", input);
        }

        /// <summary>
        /// Percent values scale against size minus one, so 100% lands on the last index rather than
        /// one past it: size 200 at 50% gives 199*50/100 = 99.5, rounded away from zero to 100, and
        /// 100% gives 199. Pixel values ignore size and use Math.Round's default
        /// round-half-to-even, so 2.5px becomes 2.
        /// </summary>
        public int ToAbsolute(int size)
        {
            return Unit == RelativeUnit.Percent
                ? Convert.ToInt32(Math.Round((size - 1) * Number / 100, MidpointRounding.AwayFromZero))
                : Convert.ToInt32(Math.Round(Number));
        }

        public override bool Equals(object obj)
        {
            if (obj is RelativeDimension dimension)
            {
                return Equals(dimension);
            }

            return false;
        }

        public bool Equals(RelativeDimension other)
        {
            // Doubles are compared exactly, so a computed 0.1+0.2 is not equal to 0.3; GetHashCode
            // uses the same two fields, so equal values hash alike.
            return Number == other.Number && Unit == other.Unit;
        }

        public override string ToString()
        {
            // Pixels print with a px suffix, which TryParse trims back off.
            return string.Format("{0}{1}", Number, Unit == RelativeUnit.Percent ? "%" : "px");
        }

        public override int GetHashCode()
        {
            var hashCode = 1946795751;
            hashCode = hashCode * -1521134295 + Number.GetHashCode();
            hashCode = hashCode * -1521134295 + Unit.GetHashCode();
            return hashCode;
        }
    }
}
