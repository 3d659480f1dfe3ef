/*
 * Sets up logging and a Caliburn.Micro SimpleContainer, then runs the IVerb whose VerbAttribute
 * name equals the first argument, or else prints the command registry's definitions as indented
 * JSON. Verbs are found by reflection over this assembly and registered per request just before
 * they are resolved, so the container supplies their constructor dependencies, such as the message
 * bus. Main blocks on the async work and waits for a line of input before exiting.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using Caliburn.Micro;
using ZenriDex.Core;
using ZenriDex.Core.Commands;
using ZenriDex.Core.Communication.Messages;
using ZenriDex.Core.IoC;
using Newtonsoft.Json;

namespace ZenriDex.CLI
{
    internal class Program
    {
        internal static void Main(string[] args)
        {
            // Wait() blocks the synchronous Main until MainAsync ends; any exception thrown there
            // surfaces wrapped in an AggregateException.
            MainAsync(args).Wait();
            System.Console.ReadLine();
        }

        internal static async Task MainAsync(string[] args)
        {
            LogSetup.Setup(true);
            var container = CreateContainer();

            // With a verb's name first, that verb runs with the rest of the arguments; otherwise the
            // definitions are printed.
            var verbType = Assembly.GetExecutingAssembly().GetTypes()
                .FirstOrDefault(t => args.Length > 0 && typeof(IVerb).IsAssignableFrom(t) && t.GetCustomAttribute<VerbAttribute>()?.Name == args[0]);
            if (verbType != null)
            {
                // Registering the verb's own type, with a null key, lets the container build it
                // and inject its constructor arguments.
                container.RegisterPerRequest(verbType, null, verbType);
                await ((IVerb)container.GetInstance(verbType, null)).Execute(args.Skip(1).ToArray());
                return;
            }

            var commandRegistry = container.GetInstance<ICommandRegistry>();
            System.Console.WriteLine(JsonConvert.SerializeObject(commandRegistry.Definitions, Formatting.Indented));

            System.Console.ReadLine();
        }

        private static void PrintCommandList(ICommandRegistry registry)
        {
            System.Console.WriteLine("The syntax of this command is:");
            System.Console.WriteLine("  ZenriDex.CLI <command>");
            System.Console.WriteLine();
            System.Console.WriteLine("Available commands are:");
            var definitions = registry.Definitions;
            // Names are padded to the longest name's length: with "run" and "status", tabLength is
            // 6, so "run" prints as "run   ". Max throws InvalidOperationException when there are
            // no definitions.
            var tabLength = definitions.Max(d => d.Name.Length);
            foreach (var definition in definitions)
            {
                System.Console.WriteLine($"{string.Format($"{{0,-{tabLength}}}", definition.Name)} {definition.Description}");
            }
        }

        private static void PrintCommandHelp(CommandDefinition definition)
        {
            System.Console.WriteLine("The available parameter are:");
        }

        private static IDictionary<string, Type> GetCommands()
        {
            // Keys are the lower-cased attribute names, so two types whose names differ only in
            // case make ToDictionary throw ArgumentException.
            return AppDomain.CurrentDomain.GetAssemblies()
                .SelectMany(assembly => assembly.GetTypes())
                .Where(type => type.GetCustomAttributes(typeof(CommandImplementationAttribute), false).Length > 0)
                .ToDictionary(type => type.GetCustomAttribute<CommandImplementationAttribute>(false).Name.ToLowerInvariant());
        }

        /// <summary>
        /// Unlike the overload above, this one looks at a single assembly, also counts inherited
        /// attributes, and returns the types without a name map.
        /// </summary>
        private static IEnumerable<Type> GetCommands(Assembly assembly)
        {
            return
                from type in assembly.GetTypes()
                where type.GetCustomAttributes(typeof(CommandImplementationAttribute), true).Length > 0
                select type;
        }

        internal static SimpleContainer CreateContainer()
        {
            var container = new SimpleContainer();
            container.Use<SharedModule>();
            // Registers ApplicationPart.CommandLine as a single shared instance in the container.
            container.Instance(ApplicationPart.CommandLine);
            return container;
        }
    }
}
