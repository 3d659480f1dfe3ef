/*
 * Turns a localized command definition and its ingredient configuration into a summary string.
 */
namespace ZenriDex.Core.Commands
{
    internal interface ICommandSummarizer
    {
        string Summarize(LocalizedCommandDefinition definition, ZenriDex.Core.Settings.IngredientConfiguration configuration);
    }
}
