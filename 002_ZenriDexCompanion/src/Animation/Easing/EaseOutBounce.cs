/*
 * Maps 0..1 progress to a bouncing curve. The first segment is a parabola rising to 1. Each later
 * segment dips below 1 and returns to it, and each dip is shallower than the one before: 0.75,
 * then 0.9375.
 */
using System;

namespace ZenriDex.Companion.Animation.Easing
{
    public class EaseOutBounce : SimpleEasingFunction
    {
        public EaseOutBounce(int bounces)
        {
            // _length is the total width measured in units of the first segment, so all segments
            // together fill exactly 0..1. With 3 bounces it is 2 + 0.5 = 2.5, giving segments of
            // 0.4, 0.4 and 0.2.
            bounces = Math.Max(2, bounces);
            _length = 2;
            for (int i = 1; i < bounces - 1; i++)
            {
                _length += 1 / Math.Pow(2.0, i);
            }

            // Squaring the length makes the first parabola reach 1 at position 1/_length, and
            // makes each dip meet 1 at its edges.
            _friction = Math.Pow(_length, 2);
        }

        protected override double GetSimple(double position)
        {
            var inBounce = PositionAndBounceNumberFromPosition(position);
            return _friction * inBounce.Item1 * inBounce.Item1 + OffsetForBounce(inBounce.Item2);
        }

        private Tuple<double, int> PositionAndBounceNumberFromPosition(double position)
        {
            if (position < 1 / _length)
            {
                return new Tuple<double, int>(position, 0);
            }

            position = position - 1 / _length;

            var currentBounceLength = 1 / _length;
            var currentBounceNumber = 1;
            while (position > currentBounceLength)
            {
                position            -= currentBounceLength;
                currentBounceLength /= 2;
                currentBounceNumber++;
            }

            // Returns the offset from the segment's centre, so each dip bottoms out mid-segment.
            // With 3 bounces, position 0.6 lands in bounce 1 at offset 0 and yields 0.75.
            return new Tuple<double, int>(position - currentBounceLength / 2.0, currentBounceNumber);
        }

        private double OffsetForBounce(int bounce)
        {
            return 1 - 1 / Math.Pow(4, bounce);
        }

        private readonly double _length;
        private readonly double _friction;
    }
}
