using MahApps.Metro.IconPacks;
using ZenriDex.Core.Commands;
using ZenriDex.Core.Settings;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows.Data;

namespace ZenriDex.UI.Converters {
	/// <summary>
	/// Translates a collection of ingredient configurations into the icons of their commands.
	/// </summary>
	internal class IngredientCollectionToIconCollectionConverter : IValueConverter {
		/// <summary>
		/// Icon used when an ingredient's command is unknown.
		/// </summary>
		private const PackIconModernKind FallbackIcon = (PackIconModernKind)826;

		/// <summary>
		/// Maps each command's normalized name to its icon; empty until a command registry is
		/// assigned, so every ingredient then gets the fallback icon.
		/// </summary>
		private IDictionary<string, PackIconModernKind> _iconMap;

		/// <summary>
		/// Initializes a new instance of the <see cref="IngredientCollectionToIconCollectionConverter"/> class.
		/// </summary>
		public IngredientCollectionToIconCollectionConverter() {
			_iconMap = new Dictionary<string, PackIconModernKind>();
		}

		/// <summary>
		/// Sets the command registry used to deliver the correct icon for each ingredient type.
		/// </summary>
		public ICommandRegistry CommandRegistry {
			set {
				// ToDictionary throws if two definitions share a name. Each assignment
				// replaces the whole map.
				_iconMap = value.Definitions.ToDictionary(d => d.Name, d => d.Shared.LegacyIcon);
				// Add a fallback in case the user has corrupted their settings.
				_iconMap.Add(string.Empty, FallbackIcon);
			}
		}

		/// <summary>
		/// Converts a collection of ingredient configurations to the icons of their commands.
		/// </summary>
		/// <param name="value">
		/// The collection of ingredient configurations to evaluate.
		/// </param>
		/// <param name="targetType">
		/// Unused.
		/// </param>
		/// <param name="parameter">
		/// Unused.
		/// </param>
		/// <param name="culture">
		/// Unused.
		/// </param>
		/// <returns>
		/// An enumeration of icons corresponding to the ingredient types.
		/// </returns>
		public object Convert(object value, Type targetType, object parameter, CultureInfo culture) {
			// Lookup uses the raw Command string against command names, so a command stored in
			// another form gets the fallback. A value that is not an ICollection of ingredient
			// configurations makes the cast yield null and Select throw. The result is lazy and
			// reads the map as it stands when enumerated.
			return (value as ICollection<IngredientConfiguration>).Select(v => _iconMap.ContainsKey(v.Command) ? _iconMap[v.Command] : FallbackIcon);
		}

		/// <summary>
		/// Unused.
		/// </summary>
		/// <param name="value">
		/// Unused.
		/// </param>
		/// <param name="targetType">
		/// Unused.
		/// </param>
		/// <param name="parameter">
		/// Unused.
		/// </param>
		/// <param name="culture">
		/// Unused.
		/// </param>
		/// <returns>
		/// Nothing.
		/// </returns>
		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) {
			// Only one-way binding is supported; binding back throws.
			throw new NotImplementedException();
		}
	}
}
