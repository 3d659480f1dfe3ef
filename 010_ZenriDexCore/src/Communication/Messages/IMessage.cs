/*
 * Common message header: a unique Id, the sending application part, and the send time.
 */
using System;

namespace ZenriDex.Core.Communication.Messages
{
    public interface IMessage
    {
        Guid Id { get; set; }

        ApplicationPart Sender { get; set; }

        DateTime Sent { get; set; }
    }
}
