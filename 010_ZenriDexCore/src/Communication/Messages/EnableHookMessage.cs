/*
 * Carries one Enable flag that is set at construction and has a private setter.
 */
namespace ZenriDex.Core.Communication.Messages
{
    public class EnableHookMessage : Message
    {
        public EnableHookMessage(bool enable)
        {
            this.Enable = enable;
        }

        public bool Enable { get; private set; }
    }
}
