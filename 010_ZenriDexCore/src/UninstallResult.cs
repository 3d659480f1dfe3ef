/*
 * Outcome of an uninstall: success (zero), a failed elevation, or an unknown failure.
 */
namespace ZenriDex.Core
{
    public enum UninstallResult
    {
        Success = 0,
        ElevationFailure = 1,
        UnknownFailure = 2
    }
}
