/*
 * Returns the value at position out of duration, moving from startValue by changeInValue.
 */
namespace ZenriDex.Companion.Animation
{
    public interface IEasingFunction
    {
        double GetPositionAtPoint(double position, double startValue, double changeInValue, double duration);
    }
}
