/*
 * Which ancestor to fetch: the parent, the root, or the root owner.
 */
namespace ZenriDex.Core.Native.Windows.Imports
{
    public enum GetAncestorFlag
    {
        GetParent = 1,
        GetRoot = 2,
        GetRootOwner = 3
    }
}
