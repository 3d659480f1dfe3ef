using System;
using System.Linq;
using System.Threading.Tasks;
using Serilog;
using ZenriDex.Core.Commands;
using ZenriDex.Core.Communication;
using ZenriDex.Core.Settings;

namespace ZenriDex.Core.Recipes
{
    /// <summary>
    /// Runs the recipes that ExecuteRecipeMessage names, in the core: each ingredient in order, as
    /// a request from the command registry, and answers with a RecipeExecutedResponse.
    /// </summary>
    public class RecipeExecutor : IEventDrivenService, IHandleMessageAsync<ExecuteRecipeMessage>
    {
        /// <summary>How long a command that another process runs (ui:open) is waited for.</summary>
        private static readonly TimeSpan RemoteCommandTimeout = TimeSpan.FromSeconds(10);

        private readonly IMessageBus _bus;
        private readonly IConfigurationManager _configurationManager;
        private readonly ICommandRegistry _registry;
        private readonly ICommandExecutor _executor;
        private readonly ILogger _logger;

        public RecipeExecutor(IMessageBus bus, IConfigurationManager configurationManager, ICommandRegistry registry, ICommandExecutor executor, ILogger logger)
        {
            _bus = bus;
            _configurationManager = configurationManager;
            _registry = registry;
            _executor = executor;
            _logger = logger;
            _bus.Subscribe(this);
        }

        public async Task HandleMessage(ExecuteRecipeMessage message)
        {
            var executed = 0;
            try
            {
                var recipe = _configurationManager.Configuration.Recipes.First(r => r.Name == message.Name);
                foreach (var ingredient in recipe.Ingredients)
                {
                    var request = _registry.CreateRequest(ingredient.Command, ingredient.Parameters);
                    // The commands the core does not run are answered by the process that does;
                    // none answering makes RequestOne throw InvalidOperationException.
                    var response = await _executor.Execute(request)
                        ?? await _bus.RequestOne<CommandRequest, CommandResponse>(request, RemoteCommandTimeout);
                    if (response.Exception != null)
                    {
                        throw response.Exception;
                    }

                    executed++;
                }

                _bus.Publish(new RecipeExecutedResponse(message.Id, executed));
            }
            catch (Exception exception)
            {
                _logger.Warning(exception, "Recipe {Name} stopped after {Count} commands", message.Name, executed);
                _bus.Publish(new RecipeExecutedResponse(message.Id, executed, exception));
            }
        }

        public void Dispose()
        {
        }
    }
}
