/*
 * Turns a bound list of iBComponentGroup objects into a single comma-separated string of their
 * names for display, giving null when there is nothing to show. Converting back is not supported.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using System.Globalization;


namespace TorriMex.iBolt.Repositories.Editor
{
    public sealed class GroupListConverter : IValueConverter
    {

        #region IValueConverter

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            try
            {
                // A value that is not a List<iBComponentGroup> makes the cast throw, and the catch
                // turns that into null. An empty list also gives null, not an empty string.
                if (value != null && ((List<iBComponentGroup>)value).Count() > 0)
                {
                    return convertListToString((List<iBComponentGroup>)value);
                }

                return null;
            }
            catch
            {
                return null;

            }
            
        }

        private string convertListToString(List<iBComponentGroup> groupList)
        {
            // sb stays null until the first group, so the first name gets no leading comma. For
            // example, groups A, B and C give "A,B,C".
            StringBuilder sb = null;

            foreach (iBComponentGroup group in groupList)
            {
                if (sb == null)
                {
                    sb = new StringBuilder(group.Name);
                }
                else
                {
                    sb.Append(",");
                    sb.Append(group.Name);
                }
            }

            if (sb != null)
            {
                return sb.ToString();
            }
            return null;
 
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
        #endregion
    }
}
