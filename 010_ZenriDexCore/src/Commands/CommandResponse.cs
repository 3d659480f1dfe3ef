/*
 * Typed view over the base Result; a stored result of another type reads back as null.
 */
namespace ZenriDex.Core.Commands
{
    public class CommandResponse<T> : CommandResponse where T : class, ICommandResult
    {
        public new T Result
        {
            get => base.Result as T;
            set => base.Result = value;
        }
    }
}
