/*
 * Abstract base for replies, adding a Guid that links a reply to an earlier message's Id.
 */
namespace ZenriDex.Core.Communication.Messages
{
    using System;

    public abstract class Response : Message
    {
        public Guid InResponseTo { get; set; }
    }
}
