using System;
using System.Globalization;
using System.Windows.Data;

namespace ZenriDex.UI.Converters
{
    /// <summary>
    /// Whether an enum has the value named by the parameter; a radio button checked sets that value.
    /// </summary>
    public class EnumValueConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture) =>
            value?.ToString() == (string)parameter;

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) =>
            value is true ? Enum.Parse(targetType, (string)parameter) : Binding.DoNothing;
    }
}
