/*
 * Keeps the hotkey manager's registrations in step with the hotkey triggers of enabled recipes,
 * and runs the matching recipe when a hotkey fires. At construction it subscribes to bus messages
 * and to changes of the recipe configuration, then registers everything; each change clears all
 * registrations and rebuilds them from scratch. Recipes whose hotkey collides with another's are
 * left out, and a HotkeyStateMessage lists every recipe whose hotkeys are not active. A press does
 * nothing while DisableHotkeysMessage is in effect; otherwise it is announced on the bus and the
 * recipe controller runs recipes with a matching trigger.
 */
using ZenriDex.Core.Communication;
using ZenriDex.Core.Communication.Messages;
using ZenriDex.Core.Recipes;
using ZenriDex.Core.Settings;
using ZenriDex.Core.Settings.Triggers;
using Serilog;
using System;
using System.Collections.Generic;
using System.Linq;

namespace ZenriDex.Core.Keyboard
{
    public class HotkeyRegistrationService : IEventDrivenService,
        IDisposable,
        IHandleMessage<EnableHotkeyMessage>,
        IHandleMessage<DisableHotkeysMessage>,
        IHandleMessage<ExitMessage>
    {
        private readonly IMessageBus _bus;
        private readonly IConfigurationManager _configurationManager;
        private readonly IHotkeyManager _hotkeyManager;
        private readonly ILogger _logger;
        private readonly IRecipeController _recipeController;
        /// <summary>
        /// Combinations this service registered with the hotkey manager; emptied together with the
        /// manager in Unregister.
        /// </summary>
        private List<KeyboardCombination> _registrations = new List<KeyboardCombination>();
        /// <summary>
        /// Starts true, so hotkeys work until a DisableHotkeysMessage arrives; only HotkeyPressed
        /// reads it, and registrations stay in place while it is false.
        /// </summary>
        private bool _enabled = true;

        public HotkeyRegistrationService(IMessageBus bus, IConfigurationManager configurationManager, IHotkeyManager hotkeyManager, ILogger logger, IRecipeController recipeController)
        {
            _bus = bus;
            _configurationManager = configurationManager;
            _hotkeyManager = hotkeyManager;
            _logger = logger;
            _recipeController = recipeController;
            _hotkeyManager.HotkeyPressed += HotkeyPressed;
            _bus.Subscribe<EnableHotkeyMessage>(this);
            _bus.Subscribe<DisableHotkeysMessage>(this);
            _bus.Subscribe<ExitMessage>(this);
            // Configuration may be null at start-up; there are then no recipes to register yet.
            // This comes before the subscription below, whose handler would
            // otherwise clear the registrations while they are being made.
            RegisterAll(_configurationManager.Configuration?.Recipes ?? new List<RecipeConfiguration>());
            // A change of Recipes rebuilds everything rather than diffing; Unregister runs first
            // so the new set is built from an empty state instead of on top of the old one.
            _configurationManager.SubscribeTo(s => s.Recipes).Changed += (sender, args) =>
            {
                _logger.Information("Re-registering hotkeys because configuration changed");
                Unregister();
                RegisterAll(_configurationManager.Configuration.Recipes);
            };
        }

        public void HandleMessage(EnableHotkeyMessage message)
        {
            _enabled = true;
        }

        public void HandleMessage(DisableHotkeysMessage message)
        {
            _enabled = false;
        }

        /// <summary>
        /// Exit releases every registration, as Dispose does; nothing registers again unless the
        /// recipe configuration changes afterwards.
        /// </summary>
        public void HandleMessage(ExitMessage message)
        {
            Unregister();
        }

        public void Dispose()
        {
            Unregister();
        }

        private void RegisterAll(IEnumerable<RecipeConfiguration> recipes)
        {
            try
            {
                // Finds names used by more than one recipe; this check only logs.
                var recipeDuplicates = recipes
                    .Select(r => r.Name)
                    .GroupBy(r => r)
                    .Where(g => g.Count() > 1);

                if (recipeDuplicates.Any())
                {
                    _logger.Error("Duplicate recipe names found. Only the first recipe with a name will be registered.");
                }

                // Builds (recipe name, combination) pairs from hotkey triggers of enabled recipes,
                // dropping text that does not parse, such as null, empty, or a bare modifier like
                // "Shift". A null recipe name becomes "". The query is lazy and is evaluated again
                // by each enumeration below.
                var hotkeyTriggers = recipes
                    .Where(r => r.Enabled)
                    .SelectMany(r => r.Triggers.OfType<HotkeyTriggerConfiguration>().Select(t => (Recipe: r, Trigger: t)))
                    .Where(x => KeyboardCombination.TryParse(x.Trigger.Hotkey ?? string.Empty, out var combination))
                    .Select(x => (RecipeName: x.Recipe.Name ?? string.Empty, Hotkey: KeyboardCombination.Parse(x.Trigger.Hotkey)));

                // Groups pairs by combination, which relies on KeyboardCombination's Equals and
                // GetHashCode, and flattens each group with more than one entry into recipe names.
                // Recipes A and B both on Ctrl+K give ["A", "B"]; one recipe using Ctrl+K in two
                // of its own triggers also lands here twice.
                var hotkeyDuplicates = hotkeyTriggers
                    .GroupBy(r => r.Hotkey, r => r.RecipeName)
                    .Where(g => g.Count() > 1)
                    .SelectMany(g => g)
                    .ToList();

                if (hotkeyDuplicates.Any())
                {
                    _logger.Error("Recipes using the same hotkey was found. Not registering the following recipe's hotkey triggers: {Recipes}", string.Join(", ", hotkeyDuplicates));
                }

                // Filtering is by name, so a listed recipe loses all its hotkey triggers,
                // including those on combinations nobody else uses.
                hotkeyTriggers = hotkeyTriggers.Where(hk => !hotkeyDuplicates.Contains(hk.RecipeName));

                // Distinct keeps a recipe listed once per clashing trigger from appearing more
                // than once in the published state.
                Register(hotkeyTriggers, hotkeyDuplicates.Distinct());
            }
            catch (AggregateException exception)
            {
                _logger.Error(exception, exception.Message);
            }
        }

        /// <summary>
        /// Attempts every hotkey even after failures, then reports the failed recipe names, with
        /// those left out for sharing a hotkey, and rethrows the failures together.
        /// </summary>
        private void Register(IEnumerable<(string RecipeName, KeyboardCombination Combination)> hotkeys, IEnumerable<string> disabledRecipeNames)
        {
            var registrationErrors = new List<Exception>();
            // Starts from the names left out for collisions, so one message reports both kinds of
            // inactive recipe.
            var failedRecipeNames = new List<string>(disabledRecipeNames);
            foreach (var hotkey in hotkeys)
            {
                try
                {
                    _hotkeyManager.RegisterHotkey(hotkey.Combination);
                    // Recorded only after RegisterHotkey returns, so a combination that failed is
                    // not tracked.
                    _registrations.Add(hotkey.Combination);
                }
                catch (HotkeyAlreadyRegisteredException exception)
                {
                    registrationErrors.Add(exception);
                    failedRecipeNames.Add(hotkey.RecipeName);
                }
            }

            // Published even when the list is empty, so listeners also hear when every hotkey
            // registered.
            _bus.Publish(new HotkeyStateMessage(failedRecipeNames));
            if (registrationErrors.Count > 0)
            {
                throw new AggregateException("Some hotkeys failed registration", registrationErrors);
            }
        }

        private void Unregister()
        {
            // Clear is called on the manager itself rather than unregistering each recorded
            // combination.
            _hotkeyManager.Clear();
            _registrations.Clear();
        }

        /// <summary>
        /// Parses each trigger's text again on every press; a result of 0 means no recipe matched.
        /// While hotkeys are disabled, a press runs nothing.
        /// </summary>
        private async void HotkeyPressed(object sender, HotkeyPressedEventArgs e)
        {
            if (!_enabled)
            {
                return;
            }

            // First enabled recipe with a trigger equal to the pressed combination, used only to
            // name it in the published message; RecipeName is null when none matches.
            var recipe = _configurationManager.Configuration.Recipes.FirstOrDefault(r => r.Enabled &&
                r.Triggers.OfType<HotkeyTriggerConfiguration>().Any(t => KeyboardCombination.TryParse(t.Hotkey, out var hotkey) && hotkey.Equals(e.Hotkey)));
            _bus.Publish(new HotkeyPressedMessage { Hotkey = e.Hotkey, RecipeName = recipe?.Name });

            // The predicate skips null or empty trigger text because Parse throws on it. Since
            // this handler is async void, an exception from the await is not returned to whoever
            // raised HotkeyPressed.
            var result = await _recipeController.ExecuteWithFilter<HotkeyTriggerConfiguration>(trigger =>
                !string.IsNullOrEmpty(trigger.Hotkey) && e.Hotkey.Equals(KeyboardCombination.Parse(trigger.Hotkey)));

            if (result == 0)
            {
                _logger.Error("Hotkey was pressed and recognized, but a corresponding recipe could not be found.");
            }
        }
    }
}
