using System;

namespace ZenriDex.Companion.Animation.Easing
{
    public class EaseOutElastic : IEasingFunction
    {
        /// <summary>
        /// Takes elapsed time and duration in the same unit; exact 0 and exact duration return the
        /// end points.
        /// </summary>
        public double GetPositionAtPoint(double position, double startValue, double change, double duration)
        {
            double s = 1.70158;
            var p = 0.0;
            var a = change;

            if (position == 0)
            {
                return startValue;
            }

            if ((position = position / duration) == 1)
            {
                return startValue + change;
            }

            if (p == 0)
            {
                // The period is 30% of the duration.
                p = duration * 0.3;
            }

            if (a < Math.Abs(change))
            {
                a = change;
                s = p / 4;
            }
            else
            {
                s = p / (2 * Math.PI) * Math.Asin(change / a);
            }

            // The amplitude decays by 2^(-10t), so at t = 1 the result settles near startValue +
            // change.
            return a * Math.Pow(2, -10 * position) * Math.Sin((position * duration - s) * (2 * Math.PI) / p) + change + startValue;
        }
    }
}
