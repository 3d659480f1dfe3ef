/*
 * Runs every injected initializer service in sequence, awaiting each one before starting the next,
 * in the order the sequence yields them.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

namespace ZenriDex.Core.Settings
{
    public class AsyncInitializer
    {
        private readonly IEnumerable<IAsyncInitializerService> _services;

        public AsyncInitializer(IEnumerable<IAsyncInitializerService> services)
        {
            _services = services;
        }

        public async Task InitializeAsync()
        {
            // Because each call is awaited in turn, an exception stops the services after it from
            // running.
            foreach (var initializer in _services)
            {
                await initializer.InitializeAsync();
            }
        }
    }
}
