/*
 * Adds writes to read-only configuration access. A caller can update the configuration through an
 * action, replace it whole, or subscribe to changes in selected values. It also inherits the
 * asynchronous initialization step.
 */
using System;
using System.Threading.Tasks;

namespace ZenriDex.Core.Settings
{
    public interface IConfigurationManager : IReadonlyConfigurationManager, IAsyncInitializerService
    {
        Task UpdateConfiguration(Action<Configuration> updater);

        Task SetConfiguration(Configuration configuration);

        IConfigurationSubscription SubscribeTo(params Func<Configuration, object>[] selectors);
    }
}
