/*
 * Runs configured recipes over the message bus when a trigger of a given type fires.
 * ExecuteWithFilter, and Execute, which passes a filter that accepts everything, selects enabled
 * recipes holding a matching trigger. It sends each one by name through ExecuteInternal, which
 * waits for a RecipeExecutedResponse and turns failures into user notifications. HasTrigger
 * answers from a per-type cache that is cleared whenever the Recipes section of the configuration
 * changes.
 */
using ZenriDex.Core.Communication;
using ZenriDex.Core.Settings;
using ZenriDex.Core.Settings.Triggers;
using System;
using System.Collections.Generic;
using System.Diagnostics.Contracts;
using System.Linq;
using System.Threading.Tasks;
using ZenriDex.Core.Commands.UI;
using ZenriDex.Core.Keyboard;

namespace ZenriDex.Core.Recipes
{
    public class DefaultRecipeController : IRecipeController
    {
        private readonly IConfigurationManager _configurationManager;
        private readonly IMessageBus _bus;
        private readonly Serilog.ILogger _logger;

        /// <summary>
        /// Per trigger type, whether any recipe has such a trigger; HasTrigger fills it on first
        /// use.
        /// </summary>
        private readonly IDictionary<Type, bool> _triggerCache;

        public DefaultRecipeController(IConfigurationManager configurationManager, IMessageBus bus, Serilog.ILogger logger)
        {
            _configurationManager = configurationManager;
            _bus = bus;
            _logger = logger;

            _triggerCache = new Dictionary<Type, bool>();
            // Clearing on each Recipes change keeps HasTrigger from answering with results from an
            // older recipe list.
            _configurationManager
                .SubscribeTo(c => c.Recipes)
                .Changed += (s, e) => _triggerCache.Clear();
        }

        public async Task<bool> ExecuteInternal(string name, string sourceTriggerType)
        {
            // Only the first response is used. An InvalidOperationException in it is reported as
            // an error with the no-response texts; any other failure becomes a warning showing the
            // exception message, or a fallback text when there is none.
            var response = (await _bus.PublishWait<RecipeExecutedResponse>(
                new ExecuteRecipeMessage(name, sourceTriggerType),
                (msg) => true,
                (r, count, receivers) => false)).First();

            if (!response.Success && response.Exception is InvalidOperationException)
            {
                _bus.Publish(new NotifyCommand.Request()
                {
                    Title = HotkeyRegistrationServiceStrings.NoResponseTitle,
                    Text = HotkeyRegistrationServiceStrings.NoResponseDescription,
                    Severity = Severity.Error
                });
            }
            else if (!response.Success)
            {
                _bus.Publish(new NotifyCommand.Request()
                {
                    Title = HotkeyRegistrationServiceStrings.CouldNotExecuteRecipe,
                    Text = response.Exception?.Message ?? HotkeyRegistrationServiceStrings.NoError,
                    Severity = Severity.Warning
                });
            }

            return response.Success;
        }

        public async Task<int> ExecuteWithFilter<T>(Func<T, bool> filter)
            where T : TriggerConfiguration
        {
            _logger.Debug("Executing recipes with trigger type {Type} with filter", typeof(T));

            // Wrapping the caller's filter means a throwing filter only drops that trigger: it is
            // logged, the user is notified, and the trigger counts as not matching, so the other
            // recipes are still evaluated.
            var recipes = GetRecipesWithTrigger<T>(t =>
            {
                try
                {
                    return filter(t);
                }
                catch (Exception ex)
                {
                    _logger.Error(ex, "Could not filter trigger of type {Type} due to a misconfiguration. " +
                                      "This recipe will not be evaluated. Inner exception provided.", t.NormalizedName);

                    _bus.Publish(new NotifyCommand.Request()
                    {
                        Title = DefaultRecipeControllerStrings.ErrorTitle,
                        Text = string.Format(DefaultRecipeControllerStrings.ErrorDescription, ex.Message),
                        Severity = Severity.Error
                    });

                    return false;
                }
            });

            if (recipes.Count == 0)
            {
                _logger.Debug("No matching recipes found.");
                return 0;
            }

            var successes = 0;
            // Recipes run one after another, each awaited before the next starts; the trigger type
            // string sent with each comes from the TriggerAttribute on T.
            foreach (var recipe in recipes)
            {
                _logger.Information("Executing recipe {Name} based on trigger {Type}", recipe.Name, typeof(T));
                if (await ExecuteInternal(recipe.Name, typeof(T).GetAttribute<TriggerAttribute>().Type))
                {
                    successes++;
                }
            }

            _logger.Information("{Count} recipes was executed ({Successes} succesfully)", recipes.Count, successes);
            return recipes.Count;
        }

        public Task<int> Execute<T>() where T : TriggerConfiguration => ExecuteWithFilter((T _) => true);

        /// <summary>
        /// A recipe qualifies when it is enabled and at least one of its triggers is a T for which
        /// the filter returns true; Any stops at the first such trigger. ToList runs the query
        /// once, so the filter is not invoked again when the result is enumerated.
        /// </summary>
        public ICollection<RecipeConfiguration> GetRecipesWithTrigger<T>(Func<T, bool> filter) where T : TriggerConfiguration =>
            _configurationManager.Configuration.Recipes
                .Where(
                    r => r.Enabled) // Only recipes that are enabled.
                .Where(
                    r => r.Triggers // That contain a trigger of the correct type.
                        .OfType<T>() // Cast to type
                        .Where(filter) // Filter on the type properties
                        .Any())
                .ToList();

        /// <summary>
        /// Unlike GetRecipesWithTrigger, this also counts triggers on disabled recipes.
        /// </summary>
        public bool HasTrigger<T>() where T : TriggerConfiguration
        {
            var type = typeof(T);
            if (!_triggerCache.ContainsKey(type))
            {
                _triggerCache.Add(type, _configurationManager.Configuration.Recipes.SelectMany(r => r.Triggers).OfType<T>().Any());
            }

            return _triggerCache[type];
        }
    }
}
