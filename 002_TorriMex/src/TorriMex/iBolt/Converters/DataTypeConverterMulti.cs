using System;
using System.Globalization;
using System.Windows.Data;

namespace TorriMex.iBolt.Converters
{
    /// <summary>
    /// Shows a variable's type from its MagicType and structure GUID: the type name, and for a
    /// structure (UDS) "UDS:" followed by the structure's GUID; ConvertBack gives the pair back.
    /// </summary>
    public class DataTypeConverterMulti : IMultiValueConverter
    {
        public const string StructurePrefix = "UDS:";

        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            MagicType type = values[0] == null ? MagicType.None : (MagicType)values[0];
            string guid = values.Length > 1 ? values[1] as string : null;
            if (type == MagicType.UDS && !string.IsNullOrEmpty(guid))
            {
                return StructurePrefix + guid;
            }
            return type.ToString();
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            string description = value as string;
            if (string.IsNullOrEmpty(description))
            {
                return new object[] { MagicType.None, null };
            }
            if (description.StartsWith(StructurePrefix, StringComparison.Ordinal))
            {
                return new object[] { MagicType.UDS, description.Substring(StructurePrefix.Length) };
            }
            return new object[] { (MagicType)Enum.Parse(typeof(MagicType), description, true), null };
        }
    }
}
