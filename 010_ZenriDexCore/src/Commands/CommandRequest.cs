namespace ZenriDex.Core.Commands
{
    using ZenriDex.Core.Communication.Messages;

    /// <summary>
    /// A request to run the command named CommandName; each command's nested Request derives from
    /// it and carries the arguments as [Parameter] properties.
    /// </summary>
    public abstract class CommandRequest : Request
    {
        public abstract string CommandName { get; set; }
    }
}
