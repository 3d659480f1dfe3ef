/*
 * Lets subclasses work on progress from 0 to 1. Elapsed time is divided by duration, and the
 * fraction returned is scaled by the change and added to the start.
 */
namespace ZenriDex.Companion.Animation.Easing
{
    public abstract class SimpleEasingFunction : IEasingFunction
    {
        protected abstract double GetSimple(double position);

        public double GetPositionAtPoint(double position, double startValue, double changeInValue, double duration)
        {
            return changeInValue * GetSimple(position / duration) + startValue;
        }
    }
}
