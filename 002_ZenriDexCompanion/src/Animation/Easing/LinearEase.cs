/*
 * Moves in proportion to time: halfway through the duration gives startValue plus half the change.
 */
namespace ZenriDex.Companion.Animation.Easing
{
    public class LinearEase : IEasingFunction
    {
        public double GetPositionAtPoint(double position, double startValue, double changeInValue, double duration)
        {
            return changeInValue * position / duration + startValue;
        }
    }
}
