/*
 * A response with no fields of its own beyond InResponseTo.
 */
namespace ZenriDex.Core.Communication.Messages
{
    public class Pong : Response
    {
    }
}
