using ZenriDex.Core.Communication;
using ZenriDex.Core.Communication.Messages;

namespace ZenriDex.Core.Update
{
    /// <summary>
    /// Where the core's updates stand, kept by the hub for the parts that join later.
    /// </summary>
    public class UpdateStateMessage : Message, IStateMessage
    {
        public const string KeyName = "Updates";

        public UpdateStateMessage(UpdateState state, string version)
        {
            Key = KeyName;
            State = state;
            Version = version;
        }

        public string Key { get; }

        public bool Clear { get; }

        public UpdateState State { get; }

        /// <summary>The version that the state is about.</summary>
        public string Version { get; }
    }
}
