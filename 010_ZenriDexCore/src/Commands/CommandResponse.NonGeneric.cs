namespace ZenriDex.Core.Commands
{
    using System;

    using ZenriDex.Core.Communication.Messages;

    /// <summary>
    /// The answer to a CommandRequest: whether a command ran, and its result or the exception it
    /// threw.
    /// </summary>
    public class CommandResponse : Response
    {
        public bool WasExecuted { get; set; }

        public ICommandResult Result { get; set; }

        public Exception Exception { get; set; }
    }
}
