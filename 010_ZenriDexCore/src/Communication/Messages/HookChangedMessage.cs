/*
 * Carries one Enabled flag set at construction; only the class itself can change it.
 */
namespace ZenriDex.Core.Communication.Messages
{
    public class HookChangedMessage : Message
    {
        public HookChangedMessage(bool enabled)
        {
            this.Enabled = enabled;
        }

        public bool Enabled { get; private set; }
    }
}
