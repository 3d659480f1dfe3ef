/*
 * Base of every message here: each instance gets a new random Guid as Id on construction, which
 * can be overwritten, while Sent and Sender stay unset until assigned.
 */
namespace ZenriDex.Core.Communication.Messages
{
    using System;

    public abstract class Message : IMessage
    {
        protected Message()
        {
            this.Id = Guid.NewGuid();
        }

        public Guid Id { get; set; }

        public DateTime Sent { get; set; }

        public ApplicationPart Sender { get; set; }
    }
}
