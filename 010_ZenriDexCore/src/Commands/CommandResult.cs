namespace ZenriDex.Core.Commands
{
    /// <summary>
    /// Base of every command's nested Result.
    /// </summary>
    public abstract class CommandResult : ICommandResult
    {
    }
}
