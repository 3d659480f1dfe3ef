/*
 * Labels a configured command with its display name, adding the "size" parameter in parentheses
 * when the configuration has one.
 */
using ZenriDex.Core.Native;
using ZenriDex.Core.Settings;

namespace ZenriDex.Core.Commands.Window
{
	class SizeCommandSummarizer : ICommandSummarizer
	{
		public string Summarize(LocalizedCommandDefinition definition, IngredientConfiguration configuration)
		{
			if (configuration.Parameters.ContainsKey("size"))
			{
				return $"{definition.DisplayName} ({configuration.Parameters["size"]})";
			}

			return definition.DisplayName;
		}
	}
}
