/*
 * Turns a command-line argument array into a dictionary from switch names, stripped of leading and
 * trailing '-' and '/', to values, where a value is the next argument unless it too starts with
 * '-' or '/'.
 */
using System.Collections.Generic;

namespace ZenriDex.CLI
{
    public class ArgumentParser
    {
        public IDictionary<string, string> ParseArguments(string[] arguments)
        {
            var result = new Dictionary<string, string>();
            for (var i = 0; i < arguments.Length; i++)
            {
                var key = arguments[i].Trim();
                if (key.StartsWith("-") || key.StartsWith("/"))
                {
                    // A repeated switch is taken again, so "-x -x" gives one "x".
                    result[key.Trim('-', '/')] = null;
                }
                // This check also runs for an argument with no prefix, so "a b" gives a = b, while
                // a lone bare word is dropped; "-n 5 -v" gives n = 5 and v = null.
                if (i + 1 < arguments.Length)
                {
                    var value = arguments[i + 1].Trim();
                    if (!value.StartsWith("-") && !value.StartsWith("/"))
                    {
                        result[key.Trim('-', '/')] = value;
                        i++;
                    }
                }
            }
            return result;
        }
    }
}
