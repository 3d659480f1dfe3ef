/*
 * Runs window-opened recipes whenever a new top-level window appears. The constructor registers
 * OnWindowOpen with UI Automation, and each event turns the element's native handle into a window
 * through the window manager. The recipe controller then runs the matching window-opened
 * configurations. Dispose must be called to unregister the handler.
 */
using System;
using System.Windows.Automation;
using ZenriDex.Core.Native.Windows;
using ZenriDex.Core.Settings.Triggers;
using Serilog;

namespace ZenriDex.Core.Recipes.Triggers
{
  /// <summary>
  /// Subscribes to UI Automation "window opened" events from construction until Dispose removes
  /// the handler.
  /// </summary>
  public class UIAutomationTriggerController : IEventDrivenService
  {
    private readonly IRecipeController _recipeController;
    private readonly ISystemWindowManager _windowManager;
    private readonly ILogger _logger;

    public UIAutomationTriggerController(IRecipeController recipeController, ISystemWindowManager windowManager, ILogger logger)
    {
      _recipeController = recipeController;
      _windowManager = windowManager;
      _logger = logger;
      // TreeScope.Children on the desktop root limits events to top-level windows.
      Automation.AddAutomationEventHandler(WindowPattern.WindowOpenedEvent, AutomationElement.RootElement, TreeScope.Children, OnWindowOpen);
    }

    public void Dispose()
    {
      // Removal must pass the same event, element and handler as the registration.
      Automation.RemoveAutomationEventHandler(WindowPattern.WindowOpenedEvent, AutomationElement.RootElement, OnWindowOpen);
    }

    private void OnWindowOpen(object sender, AutomationEventArgs e)
    {
      try
      {
        var automationElement = sender as AutomationElement;
        if (automationElement != null)
        {
          try
          {
            var info = automationElement.Current;
            // A zero handle means there is no native window to resolve, so the event is skipped.
            if (info.ControlType == ControlType.Window && info.NativeWindowHandle != 0)
            {
              var window = _windowManager.FromHandle(new IntPtr(automationElement.Current.NativeWindowHandle));
              // A blank Window pattern matches every opened window.
              _recipeController.ExecuteWithFilter<WindowOpenedTriggerConfiguration>(t => string.IsNullOrWhiteSpace(t.Window) || window.Matches(t.Window));
            }
          }
          catch (ElementNotAvailableException)
          {
            // A window can close before its properties are read, so this is expected and logged
            // only at Debug.
            _logger.Debug("Could not inspect automation element because it was no longer present. Ignoring event.");
          }
        }
      }
      catch (Exception exception)
      {
        // Other failures are logged so they do not escape the automation callback.
        _logger.Warning(exception, "Received exception while inspecting AutomationElement. Could not determine which window was activated.");
      }
    }
  }
}
