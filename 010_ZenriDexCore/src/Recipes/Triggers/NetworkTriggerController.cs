using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.NetworkInformation;
using ZenriDex.Core.Settings.Triggers;

namespace ZenriDex.Core.Recipes.Triggers
{
    /// <summary>
    /// Runs recipes when a network adapter comes up or goes down: at each change of the system's
    /// network addresses, every adapter's state is compared with the one seen before.
    /// </summary>
    public class NetworkTriggerController : IEventDrivenService
    {
        private readonly IRecipeController _recipeController;
        private readonly object _lock = new object();
        private Dictionary<string, bool> _adapters = States();

        public NetworkTriggerController(IRecipeController recipeController)
        {
            _recipeController = recipeController;
            // NetworkChange is static, so Dispose must unsubscribe to release this instance.
            NetworkChange.NetworkAddressChanged += OnNetworkAddressChanged;
        }

        public void Dispose()
        {
            NetworkChange.NetworkAddressChanged -= OnNetworkAddressChanged;
        }

        /// <summary>Whether each adapter, by its name, is up.</summary>
        private static Dictionary<string, bool> States() => NetworkInterface.GetAllNetworkInterfaces()
            .GroupBy(adapter => adapter.Name)
            .ToDictionary(adapters => adapters.Key, adapters => adapters.Any(adapter => adapter.OperationalStatus == OperationalStatus.Up));

        private void OnNetworkAddressChanged(object sender, EventArgs e)
        {
            Dictionary<string, bool> before, now;
            lock (_lock)
            {
                before = _adapters;
                _adapters = now = States();
            }

            // An adapter that was not there before counts as down then, one that has gone as down now.
            foreach (var adapter in now.Keys.Union(before.Keys))
            {
                before.TryGetValue(adapter, out var wasUp);
                now.TryGetValue(adapter, out var isUp);
                if (isUp && !wasUp)
                    _recipeController.ExecuteWithFilter<NetworkConnectedTriggerConfiguration>(trigger => Matches(trigger, adapter));
                else if (wasUp && !isUp)
                    _recipeController.ExecuteWithFilter<NetworkDisconnectedTriggerConfiguration>(trigger => Matches(trigger, adapter));
            }
        }

        private static bool Matches(NetworkTriggerConfigurationBase trigger, string adapter) =>
            string.IsNullOrEmpty(trigger.Adapter) || string.Equals(trigger.Adapter, adapter, StringComparison.OrdinalIgnoreCase);
    }
}
