/*
 * Immutable pairing of a notice level with its message text, both fixed at construction.
 */
namespace ZenriDex.Core.Commands
{
    public sealed class Notice
    {
        public Notice(NoticeLevel level, string message)
        {
            Level = level;
            Message = message;
        }

        public string Message { get; }

        public NoticeLevel Level { get; }
    }
}
