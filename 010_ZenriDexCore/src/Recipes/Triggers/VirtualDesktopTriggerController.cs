/*
 * Runs recipes when a virtual desktop is created, destroyed or switched to, provided
 * VirtualDesktop reports support; otherwise it subscribes to nothing and never runs them.
 */
using ZenriDex.Core.Native;
using ZenriDex.Core.Native.VirtualDesktops;
using ZenriDex.Core.Settings.Triggers;
using Serilog;
using System.Runtime.InteropServices;

namespace ZenriDex.Core.Recipes.Triggers
{
    public class VirtualDesktopTriggerController : IEventDrivenService
    {
        private readonly IRecipeController _recipeController;
        private readonly ILogger _logger;

        public VirtualDesktopTriggerController(IRecipeController recipeController, ILogger logger)
        {
            _recipeController = recipeController;
            _logger = logger;
            if (VirtualDesktop.IsSupported)
            {
                VirtualDesktop.Created += OnCreated;
                VirtualDesktop.Destroyed += OnDestroyed;
                VirtualDesktop.CurrentChanged += OnCurrentChanged;
                // Event raising is switched on last, once all three handlers are attached, and
                // switched off again in Dispose.
                VirtualDesktop.EnableRaisingEvents = true;
            }
        }

        public void Dispose()
        {
            try
            {
                // Checks support again so Dispose undoes only what the constructor set up.
                if (VirtualDesktop.IsSupported)
                {
                    VirtualDesktop.Created -= OnCreated;
                    VirtualDesktop.Destroyed -= OnDestroyed;
                    VirtualDesktop.CurrentChanged -= OnCurrentChanged;
                    VirtualDesktop.EnableRaisingEvents = false;
                }
            }
            catch (COMException ex)
            {
                _logger.Error(ex, "COMException occured while disposing VirtualDesktopTriggerController. Likely happens during shutdown. Ignoring.");
            }
        }

        private void OnCurrentChanged(object sender, VirtualDesktopCurrentChangedEventArgs e)
        {
            // Runs recipes for the matching configuration type; the event arguments, including
            // which desktop was affected, are not used.
            _recipeController.Execute<VirtualDesktopChangedTriggerConfiguration>();
        }

        private void OnDestroyed(object sender, VirtualDesktopFallbackEventArgs e)
        {
            _recipeController.Execute<VirtualDesktopDeletedTriggerConfiguration>();
        }

        private void OnCreated(object sender, VirtualDesktopEventArgs e)
        {
            _recipeController.Execute<VirtualDesktopCreatedTriggerConfiguration>();
        }
    }
}
