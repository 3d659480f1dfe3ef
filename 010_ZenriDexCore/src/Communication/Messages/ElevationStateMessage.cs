/*
 * A state message whose key is always "IsElevated", carrying one elevation flag; Clear has no
 * setter and is never assigned, so it stays false.
 */
namespace ZenriDex.Core.Communication.Messages
{
    public class ElevationStateMessage : Message, IStateMessage
    {
        public const string KeyName = nameof(IsElevated);

        public ElevationStateMessage(bool isElevated)
        {
            Key = KeyName;
            IsElevated = isElevated;
        }

        /// <inheritdoc />
        public string Key { get; }

        public bool IsElevated { get; }

        /// <inheritdoc />
        public bool Clear { get; }
    }
}
