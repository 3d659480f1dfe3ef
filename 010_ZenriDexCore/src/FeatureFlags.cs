/*
 * Holds a getter-only static flag with no initializer, so it stays false.
 */
namespace ZenriDex.Core
{
    public static class FeatureFlags
    {
        public static bool IsLimitedPreviewRelease { get; }
    }
}
