/*
 * Changes one Configuration setting, named by a path string, inside an UpdateConfiguration
 * callback, and reports the resolved path and the value written. When the setting currently holds
 * a bool, a Mode other than None replaces the given Value with a toggle or a fixed on/off.
 */
using System;
using System.Threading.Tasks;
using ZenriDex.Core.POCOPath;
using ZenriDex.Core.Settings;

namespace ZenriDex.Core.Commands.Settings
{
	[CommandImplementation("settings:set")]
	class SetCommand : CommandBase<SetCommand.Request, SetCommand.Result>
	{
		readonly IConfigurationManager _configurationManager;

		public SetCommand(IConfigurationManager configurationManager)
		{
			_configurationManager = configurationManager;
		}

		protected override async Task<Result> Execute(Request request)
		{
			// The same path object reads and writes the setting inside the callback and supplies
			// the Path text of the result.
			var settingPath = POCOPath.POCOPath.For<Configuration>(request.Setting);
			// The callback captures this variable, so a value computed from Mode is what the
			// result reports, e.g. Toggle on an existing true reports false.
			object value = request.Value;

			await _configurationManager.UpdateConfiguration(config =>
			{
				var existingValue = settingPath.GetValue(config);

				// For a non-bool setting, or when Mode is None, the raw Value string is written as
				// given.
				if (existingValue is bool existingBoolean)
				{
					if (request.Mode != SetCommandMode.None)
					{
						// An undefined Mode value throws InvalidOperationException inside the
						// update callback.
						value = request.Mode switch
						{
							SetCommandMode.Toggle => !existingBoolean,
							SetCommandMode.On => true,
							SetCommandMode.Off => false,
							_ => throw new InvalidOperationException(),
						};
					}
				}

				settingPath.SetValue(config, value);
			});

			return new Result
			{
				Path = settingPath.ToString(),
				Value = value
			};
		}

		public class Request : CommandRequest
		{
			public override string CommandName { get; set; } = "settings:set";

			[Parameter(DefinitionType = typeof(SettingsSuggestiveArgumentDefinition))]
			public string Setting { get; set; }

			[Parameter]
			public SetCommandMode Mode { get; set; }

			[Parameter]
			public string Value { get; set; }
		}

		public class Result : CommandResult
		{
			public string Path { get; set; }
			public object Value { get; set; }
		}
	}
}
