/*
 * Runs the CLI's non-public static Main through reflection with no arguments, with two empty lines
 * on standard input and standard output captured. It then parses what was printed as a JSON array
 * of command definitions and checks their count, that window:move is among them, and that each has
 * a display name and a description.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json.Linq;
using Xunit;
using ZenriDex.CLI;

namespace ZenriDex.Tests.CLI
{
    public class CommandLineTests : HubTestBase
    {
        [Fact]
        public void WithNoArgumentsEveryDefinitionIsPrinted()
        {
            var main = typeof(VerbAttribute).Assembly.GetType("ZenriDex.CLI.Program").GetMethod("Main", BindingFlags.NonPublic | BindingFlags.Static);
            var (input, output) = (Console.In, Console.Out);
            var printed = new StringWriter();
            Console.SetIn(new StringReader("\n\n"));
            Console.SetOut(printed);
            try
            {
                main.Invoke(null, new object[] { new string[0] });
            }
            finally
            {
                // Restoring the console in finally keeps later tests on the real console even when
                // Main throws.
                Console.SetIn(input);
                Console.SetOut(output);
            }

            var definitions = JArray.Parse(printed.ToString());
            Assert.Equal(24, definitions.Count);
            Assert.Contains("window:move", definitions.Select(d => (string)d["Name"]));
            Assert.All(definitions, d => Assert.False(string.IsNullOrEmpty((string)d["DisplayName"]) || string.IsNullOrEmpty((string)d["Description"])));
        }
    }
}
