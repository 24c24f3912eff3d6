using System;
using System.Globalization;
using System.Windows.Data;

namespace TorriMex.iBolt.Converters
{
    /// <summary>
    /// Shows a MagicType as its name ("Alpha", "Numeric", ...) and reads a name back.
    /// </summary>
    public class DataTypeConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value == null ? string.Empty : ((MagicType)value).ToString();
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            string name = value as string;
            return string.IsNullOrEmpty(name) ? MagicType.None : (MagicType)Enum.Parse(typeof(MagicType), name, true);
        }
    }
}
