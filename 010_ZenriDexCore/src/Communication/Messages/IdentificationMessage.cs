/*
 * Carries no data beyond the Id, time and sender of Message.
 */
namespace ZenriDex.Core.Communication.Messages
{
    public class IdentificationMessage : Message
    {
    }
}
