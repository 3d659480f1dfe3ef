/*
 * Overshoots the target and settles with a sine wave whose size shrinks by 2^(-10t) of normalised
 * progress, with a period of 0.3 of the duration. At position 0 and at the full duration it
 * returns the start and end values exactly.
 */
using System;

namespace ZenriDex.Companion.Animation.Easing
{
    public class EaseOutElastic : IEasingFunction
    {
        public double GetPositionAtPoint(double position, double startValue, double change, double duration)
        {
            double phaseShift = 1.70158;
            var period = 0.0;
            var amplitude = change;

            if (position == 0)
            {
                return startValue;
            }

            if ((position = position / duration) == 1)
            {
                return startValue + change;
            }

            if (period == 0)
            {
                period = duration * 0.3;
            }

            // Amplitude starts equal to change, so this branch runs only when change is negative.
            // Either way the phase shift comes out as a quarter period, since asin(1) is pi/2.
            if (amplitude < Math.Abs(change))
            {
                amplitude = change;
                phaseShift = period / 4;
            }
            else
            {
                phaseShift = period / (2 * Math.PI) * Math.Asin(change / amplitude);
            }

            return amplitude * Math.Pow(2, -10 * position) * Math.Sin((position * duration - phaseShift) * (2 * Math.PI) / period) + change + startValue;
        }
    }
}
