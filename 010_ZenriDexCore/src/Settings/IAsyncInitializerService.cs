/*
 * A service with an asynchronous initialization step, InitializeAsync.
 */
using System.Threading.Tasks;

namespace ZenriDex.Core.Settings
{
    public interface IAsyncInitializerService
    {
        Task InitializeAsync();
    }
}
