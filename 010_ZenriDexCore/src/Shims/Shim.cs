/*
 * Holds one shim's data: its identifier, localized texts, links, flags and the window class and
 * process name lists.
 */
using System.Collections.Generic;

namespace ZenriDex.Core.Shims
{
	public class Shim
	{
		/// <summary>
		/// Both lists start empty rather than null, so they can be enumerated without a null check
		/// unless a setter assigns null.
		/// </summary>
		public Shim()
		{
			WindowClasses = new string[0];
			Processes = new string[0];
		}

		public string Id { get; set; }

		/// <summary>
		/// The shim's texts by two-letter language code, such as "en"; null when it has none.
		/// </summary>
		public IDictionary<string, ShimDescription> Descriptions { get; set; }

		public System.Uri IconUrl { get; set; }

		public System.Uri Url { get; set; }

		public bool CanDisable { get; set; }

		public bool DefaultEnabled { get; set; }

		public bool Ignore { get; set; }

		public bool DisableSubclassing { get; set; }

		public bool DisableSnapping { get; set; }

		public bool DisableTransparency { get; set; }

		public bool EmulatesMaximize { get; set; }

		public IEnumerable<string> WindowClasses { get; set; }

		public IEnumerable<string> Processes { get; set; }
	}

	/// <summary>
	/// Texts for one language, kept in Shim.Descriptions under a two-letter code.
	/// </summary>
	public class ShimDescription
	{
		public string Title { get; set; }

		public string Subtitle { get; set; }

		public string Description { get; set; }
	}
}
