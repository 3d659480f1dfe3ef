/*
 * Unit for a relative point: pixels, the zero default, or percent.
 */
namespace ZenriDex.Core.Regions
{
    public enum RelativePointUnit
    {
        Pixels = 0,
        Percent = 1
    }
}
