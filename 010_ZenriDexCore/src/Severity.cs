/*
 * Severity matches NoticeLevel's first four names and values (0 to 3) but has no Success.
 */
namespace ZenriDex.Core
{
    public enum Severity
    {
        None,
        Info,
        Warning,
        Error
    }
}
