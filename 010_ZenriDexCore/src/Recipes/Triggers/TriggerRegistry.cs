/*
 * Discovers each concrete TriggerConfiguration class in its own assembly once, at construction,
 * turns each into a TriggerDefinition from its TriggerAttribute, string resources and read/write
 * properties, and later creates configuration instances through a child of the Caliburn.Micro
 * container.
 */
namespace ZenriDex.Core.Recipes.Triggers
{
    using ZenriDex.Core.Commands;
    using ZenriDex.Core.Settings;
    using ZenriDex.Core.Settings.Triggers;
    using Caliburn.Micro;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Linq;
    using System.Reflection;

    internal class TriggerRegistry : ITriggerRegistry
    {
        private readonly SimpleContainer _container;

        public TriggerRegistry(SimpleContainer container)
        {
            _container = container;

            var definitions = typeof(TriggerRegistry).Assembly.DefinedTypes
                .Where(t => typeof(TriggerConfiguration).IsAssignableFrom(t))
                .Where(t => !t.IsAbstract)
                .Where(t => t.IsClass)
                .Select(type =>
                {
                    // Each discovered class needs TriggerAttribute; without it this is null and
                    // the next line throws.
                    var triggerAttribute = type.GetCustomAttribute<TriggerAttribute>();
                    // The category is the text of the attribute's Type before the first ':',
                    // parsed ignoring case; "X:Y" yields X, and a name that is not a
                    // TriggerCategory member makes Enum.Parse throw.
                    var category = (TriggerCategory)System.Enum.Parse(typeof(TriggerCategory), triggerAttribute.Type.Split(':').FirstOrDefault(), true);
                    // Only public properties that can be both read and written become arguments.
                    var arguments = type
                        .GetProperties()
                        .Where(p => p.CanRead && p.CanWrite)
                        .Select(p => ArgumentDefinition.Create(p, type, _container))
                        .ToList();

                    return new TriggerDefinition(
                            triggerAttribute.Type,
                            category,
                            type.GetStringResource(nameof(TriggerDefinition.DisplayName)),
                            type.GetStringResource(nameof(TriggerDefinition.Description)),
                            type.GetStringResource(nameof(TriggerDefinition.DetailedDescription), false),
                            triggerAttribute.ModernIcon,
                            triggerAttribute.SymbolIcon,
                            arguments,
                            type,
                            triggerAttribute.Summarizer);
                });


            // ToList runs the deferred query here, so the scan happens once and Definitions never
            // changes afterwards.
            Definitions = new ReadOnlyCollection<TriggerDefinition>(definitions.ToList());
        }

        public IReadOnlyCollection<TriggerDefinition> Definitions { get; }

        public TriggerConfiguration CreateConfiguration(TriggerDefinition definition)
        {
            var container = _container.CreateChildContainer();
            // Registering the type as a singleton in a fresh child container yields a new instance
            // on each call, with constructor dependencies resolved from the container.
            container.RegisterSingleton(definition.ConfigurationType, string.Empty, definition.ConfigurationType);
            return container.GetInstance(definition.ConfigurationType, null) as TriggerConfiguration;
        }
    }
}
