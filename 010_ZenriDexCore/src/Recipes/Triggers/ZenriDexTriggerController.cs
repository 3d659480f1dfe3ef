/*
 * Runs recipes for the application's own triggers, registering itself on the message bus so
 * RegionsChangedMessage reaches HandleMessage.
 */
using ZenriDex.Core.Communication;
using ZenriDex.Core.Communication.Messages;
using ZenriDex.Core.Settings;
using ZenriDex.Core.Settings.Triggers;
using System;

namespace ZenriDex.Core.Recipes.Triggers
{
    /// <summary>
    /// Starts the "ZenriDex started" recipes once and reruns the regions-changed recipes on every
    /// RegionsChangedMessage.
    /// </summary>
    public class ZenriDexTriggerController : IEventDrivenService, IHandleMessage<RegionsChangedMessage>
    {
        private readonly IRecipeController _recipeController;
        private readonly IMessageBus _bus;

        public ZenriDexTriggerController(IRecipeController recipeController, IMessageBus bus)
        {
            _recipeController = recipeController;
            _bus = bus;
            _bus.Subscribe(this);
            // The start recipes run from the constructor, so they fire once per instance, as soon
            // as the container creates it.
            _recipeController.Execute<ZenriDexStartedTriggerConfiguration>();
        }

        public void Dispose()
        {
        }

        public void HandleMessage(RegionsChangedMessage message)
        {
            // The message's contents are not read; only its arrival matters.
            _recipeController.Execute<ZenriDexRegionsChangedTriggerConfiguration>();
        }
    }
}
