namespace ZenriDex.Core.Commands
{
    /// <summary>
    /// What a command gives back; ToString is its readable summary.
    /// </summary>
    public interface ICommandResult
    {
    }
}
