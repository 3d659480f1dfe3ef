/*
 * Speeds up through the first half of the duration and slows through the second, reaching half the
 * change at the midpoint.
 */
namespace ZenriDex.Companion.Animation.Easing
{
    public class QuadraticEaseInOut : IEasingFunction
    {
        public double GetPositionAtPoint(double position, double startValue, double changeInValue, double duration)
        {
            // Rescales position to 0..2, so values below 1 fall in the first half.
            position /= duration / 2.0;

            if (position < 1)
            {
                return changeInValue / 2 * position * position + startValue;
            }

            position--;
            return -changeInValue / 2 * (position * (position - 2) - 1) + startValue;
        }
    }
}
