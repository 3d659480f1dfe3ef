using ZenriDex.Core.Communication.Messages;

namespace ZenriDex.Core.Update
{
    /// <summary>
    /// Asks the core's update service to check for updates; it answers with UpdateStateMessage.
    /// </summary>
    public class CheckForUpdateMessage : Message
    {
    }
}
