/*
 * Resolves every CommandDefinition in the container once, at construction, into localized
 * definitions whose arguments come from the request type's [Parameter] properties. CreateRequest
 * finds a command by name, creates its request and sets properties from loosely typed values
 * through ConvertArgument. An unknown name throws ArgumentException there and in
 * GetResponseTypeForCommand.
 */
namespace ZenriDex.Core.Commands
{
    using Caliburn.Micro;
    using Newtonsoft.Json.Linq;
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Globalization;
    using System.Linq;
    using System.Reflection;

    /// <summary>
    /// Holds every CommandDefinition that the modules registered, with its texts and arguments,
    /// and builds typed requests from loosely typed parameters (recipes, the command line).
    /// </summary>
    internal class CommandRegistry : ICommandRegistry
    {
        public CommandRegistry(SimpleContainer container)
        {
            // The texts of a command and of its arguments come from the resources named by
            // CommandDefinition.ResourceBaseName.
            var definitions = container.GetAllInstances<CommandDefinition>()
                .Select(shared =>
                {
                    // Resources are looked up in the assembly that declares the request type, not
                    // in this one.
                    var assembly = shared.RequestType.Assembly;
                    string GetString(string key) => TypeExtensions.GetStringResource(assembly, shared.ResourceBaseName, key, false);

                    // Only properties marked [Parameter] become described arguments, though
                    // CreateRequest can still set any writable public property.
                    var arguments = shared.RequestType
                        .GetProperties()
                        .Where(p => p.GetCustomAttribute<ParameterAttribute>() != null)
                        .Select(p => ArgumentDefinition.Create(p, GetString, container))
                        .ToList();

                    return new LocalizedCommandDefinition(
                        shared,
                        TypeExtensions.GetStringResource(assembly, shared.ResourceBaseName, nameof(LocalizedCommandDefinition.DisplayName)),
                        TypeExtensions.GetStringResource(assembly, shared.ResourceBaseName, nameof(LocalizedCommandDefinition.Description)),
                        arguments);
                });

            // ToList forces the lazy Select, so resources are read once here.
            Definitions = new ReadOnlyCollection<LocalizedCommandDefinition>(definitions.ToList());
        }

        public IReadOnlyCollection<LocalizedCommandDefinition> Definitions { get; }

        /// <summary>
        /// Keys are matched to the request's properties without regard to case ("direction" sets
        /// Direction). Strings and numbers become enums ("Window, Region" for flags), and JSON
        /// values take the property's type.
        /// </summary>
        public CommandRequest CreateRequest(string name, IDictionary<string, object> arguments)
        {
            var definition = Find(name);
            // The request type needs a public parameterless constructor, and any argument left out
            // keeps its default.
            var request = (CommandRequest)Activator.CreateInstance(definition.Shared.RequestType);

            foreach (var argument in arguments ?? new Dictionary<string, object>())
            {
                // Keys that differ only in case hit the same property, and the one enumerated last
                // wins; an unknown or read-only name throws.
                var property = definition.Shared.RequestType.GetProperties()
                    .FirstOrDefault(p => string.Equals(p.Name, argument.Key, StringComparison.OrdinalIgnoreCase) && p.CanWrite)
                    ?? throw new ArgumentException($"The command '{name}' has no argument '{argument.Key}'.");

                property.SetValue(request, ConvertArgument(argument.Value, property.PropertyType));
            }

            return request;
        }

        public Type GetResponseTypeForCommand(string name) => Find(name).Shared.ResultType;

        /// <summary>
        /// Names match case-sensitively, and the first registered definition with a given name
        /// wins.
        /// </summary>
        private LocalizedCommandDefinition Find(string name) =>
            Definitions.FirstOrDefault(d => d.Shared.Name == name)
            ?? throw new ArgumentException($"There is no command named '{name}'.");

        private static object ConvertArgument(object value, Type type)
        {
            var target = Nullable.GetUnderlyingType(type) ?? type;

            switch (value)
            {
                case null:
                    return null;
                // JSON values convert to the full declared type, so a JSON null fits a nullable
                // property.
                case JToken token:
                    return token.ToObject(type);
                // Parsing ignores case and also accepts numeric text, so "2" gives the member
                // whose value is 2.
                case string text when target.IsEnum:
                    return Enum.Parse(target, text, true);
                // Integral values map straight onto the enum, even undefined ones such as 99.
                case var _ when target.IsEnum:
                    return Enum.ToObject(target, value);
                case var _ when target.IsInstanceOfType(value):
                    return value;
                default:
                    // Invariant culture makes "1.5" the double 1.5 on any locale; a long too large
                    // for an int overflows and throws.
                    return Convert.ChangeType(value, target, CultureInfo.InvariantCulture);
            }
        }
    }
}
