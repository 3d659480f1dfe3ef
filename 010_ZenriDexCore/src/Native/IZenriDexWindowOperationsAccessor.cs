/*
 * Gets the window operations object for a given system window.
 */
using ZenriDex.Core.Native.Windows;

namespace ZenriDex.Core.Native
{
    public interface IZenriDexWindowOperationsAccessor
    {
        IZenriDexWindowOperations For(ISystemWindow window);
    }
}
