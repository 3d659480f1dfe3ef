/*
 * Contract for a command-line verb run asynchronously with its remaining arguments.
 */
using System.Threading.Tasks;

namespace ZenriDex.CLI
{
    internal interface IVerb
    {
        Task Execute(string[] arguments);
    }
}
