/*
 * Defines three named icon variants; Big is the default zero value.
 */
namespace ZenriDex.Native
{
    public enum Icon
    {
        Big,
        Small,
        Small2
    }
}
