/*
 * Declares a delegate for callbacks that receive a single window-name string.
 */
namespace ZenriDex
{
    public delegate void CompatibilityShimActivated(string windowName);
}
