/*
 * Names three update channels. Stable is the first member and so has value zero, which makes it
 * the default of an unset field.
 */
namespace ZenriDex.Core.Settings
{
    public enum UpdateChannelType
    {
        Stable,
        Beta,
        Alpha,
    }
}
