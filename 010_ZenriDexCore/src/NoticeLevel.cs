/*
 * Notice levels take implicit values 0 to 4, so None is the default value.
 */
namespace ZenriDex.Core
{
    public enum NoticeLevel
    {
        None,
        Info,
        Warning,
        Error,
        Success
    }
}
