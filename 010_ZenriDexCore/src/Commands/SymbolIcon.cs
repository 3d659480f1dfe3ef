/*
 * Declares a public class with no members, state or behavior.
 */
namespace ZenriDex.Core.Commands
{
    public class SymbolIcon
    {
    }
}
