/*
 * Declares a restart attempt that reports its outcome as a boolean.
 */
namespace ZenriDex.Core
{
    public interface IRestartService
    {
        bool TryRestart();
    }
}
