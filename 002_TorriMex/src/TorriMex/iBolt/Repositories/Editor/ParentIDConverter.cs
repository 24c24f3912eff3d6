/*
 * ParentIDConverter is a one-way WPF value converter whose Convert returns null for every input,
 * and whose ConvertBack rejects any conversion back to the source.
 */
using System;
using System.Windows.Data;
using TorriMex.iBolt.Utility;

namespace TorriMex.iBolt.Repositories.Editor
{
    public sealed class ParentIDConverter : System.Windows.Data.IValueConverter
    {        
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            try
            {               
                return null ;           
            }
            catch
            {
                return null;
            }
            
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Throwing NotSupportedException means a two-way binding that uses this converter
            // fails when it tries to push a value back to the source.
            throw new NotSupportedException();
        }
    }
}
