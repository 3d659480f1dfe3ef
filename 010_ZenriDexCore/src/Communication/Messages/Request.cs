/*
 * Abstract base for request messages; it adds nothing to Message.
 */
namespace ZenriDex.Core.Communication.Messages
{
    public abstract class Request : Message
    {
    }
}
