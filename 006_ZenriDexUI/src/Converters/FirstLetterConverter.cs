using System;
using System.Globalization;
using System.Windows.Data;

namespace ZenriDex.UI.Converters
{
    /// <summary>
    /// Gives the first letter of a name, upper case (empty for a missing or empty name), to group a
    /// list by it.
    /// </summary>
    public class FirstLetterConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture) =>
            string.IsNullOrWhiteSpace(value as string) ? string.Empty : ((string)value).Trim().Substring(0, 1).ToUpperInvariant();

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) =>
            throw new NotSupportedException();
    }
}
