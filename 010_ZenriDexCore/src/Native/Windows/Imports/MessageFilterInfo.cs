/*
 * Status reported for a message filter change, with None as zero.
 */
namespace ZenriDex.Core.Native.Windows.Imports
{
    public enum MessageFilterInfo : uint
    {
        None = 0,
        AlreadyAllowed = 1,
        AlreadyDisallowed = 2,
        AllowedHigher = 3
    }
}
