/*
 * Wraps any exception thrown while decoding incoming bytes, keeping it as the inner exception
 * under a fixed message.
 */
namespace ZenriDex.Core.Communication
{
    using System;

    public class ProtocolViolationException : Exception
    {
        public ProtocolViolationException(Exception innerException) :
            base(
                "An error occured while decoding incoming message according to the protocol",
                innerException)
        {
        }
    }
}
