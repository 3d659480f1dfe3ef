/*
 * Labels a configured command with its display name, adding the "setting" parameter in parentheses
 * when the configuration has one.
 */
using ZenriDex.Core.Settings;

namespace ZenriDex.Core.Commands.Settings
{
	class SetCommandSummarizer : ICommandSummarizer
	{
		public string Summarize(LocalizedCommandDefinition definition, IngredientConfiguration configuration)
		{
			if (configuration.Parameters.ContainsKey("setting"))
			{
				return $"{definition.DisplayName} ({configuration.Parameters["setting"]})";
			}

			return definition.DisplayName;
		}
	}
}
