/*
 * Runs recipes when a monitor is connected, disconnected or changed, mapping each static Monitor
 * event to its trigger configuration type and executing only triggers that name the affected
 * monitor.
 */
using ZenriDex.Core.Native;
using ZenriDex.Core.Native.Windows;
using ZenriDex.Core.Settings.Triggers;
using System;

namespace ZenriDex.Core.Recipes.Triggers
{
    public class MonitorTriggerController : IEventDrivenService
    {
        private readonly IRecipeController _recipeController;

        public MonitorTriggerController(IRecipeController recipeController)
        {
            _recipeController = recipeController;
            Monitor.Connected += OnConnected;
            Monitor.Disconnected += OnDisconnected;
            Monitor.Changed += OnChanged;
        }

        /// <summary>
        /// The Monitor events are static, so they keep this instance referenced until these
        /// handlers are removed.
        /// </summary>
        public void Dispose()
        {
            Monitor.Connected -= OnConnected;
            Monitor.Disconnected -= OnDisconnected;
            Monitor.Changed -= OnChanged;
        }

        protected async void ProcessTrigger<T>(Monitor monitor) where T : MonitorTriggerConfigurationBase
        {
            // A trigger matches when the monitor its configuration names, looked up in
            // AttachedMonitors, equals the affected one. The method is async void, so the event
            // handler returns without waiting for the recipes.
            await _recipeController.ExecuteWithFilter<T>(trigger => (monitor.Equals(Monitor.AttachedMonitors.Find(trigger.Monitor))));
        }

        private void OnChanged(object sender, MonitorChangedEventArgs args)
        {
            ProcessTrigger<MonitorChangedTriggerConfiguration>(args.Affected);
        }

        private void OnDisconnected(object sender, MonitorChangedEventArgs args)
        {
            ProcessTrigger<MonitorDisconnectedTriggerConfiguration>(args.Affected);
        }

        private void OnConnected(object sender, MonitorChangedEventArgs args)
        {
            ProcessTrigger<MonitorConnectedTriggerConfiguration>(args.Affected);
        }
    }
}
