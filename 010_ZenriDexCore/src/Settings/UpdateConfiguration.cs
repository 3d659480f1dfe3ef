/*
 * Holds the update settings, with display names and descriptions attached through
 * System.ComponentModel attributes so a settings view can label them.
 */
using System.ComponentModel;

namespace ZenriDex.Core.Settings
{
	public class UpdateConfiguration
	{
		[DisplayName("Enable automatic updates")]
		[Description("Set to true to have ZenriDex automatically install new versions, and update to the new version whenever ZenriDex is restarted.")]
		public bool Enabled { get; set; } = true;

		/// <summary>
		/// With no initializer, Channel starts at the default value of UpdateChannelType.
		/// </summary>
		[DisplayName("Update channel")]
		[Description("Which stability are you willing to accept?")]
		public UpdateChannelType Channel { get; set; }

		public UpdateConfiguration()
		{
		}
	}
}
