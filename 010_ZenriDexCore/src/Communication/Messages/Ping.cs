/*
 * A request with no fields beyond those of the base message.
 */
namespace ZenriDex.Core.Communication.Messages
{
    public class Ping : Request
    {
    }
}
