/*
 * Icon size choices: small, big, and a second small variant; they match the Imports IconSize
 * values.
 */
namespace ZenriDex.Core.Native.Windows
{
    public enum IconSize
    {
        Small = 0,
        Big = 1,
        Small2 = 2
    }
}
