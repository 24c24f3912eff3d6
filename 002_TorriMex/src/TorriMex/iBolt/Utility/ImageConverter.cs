/*
 * Converts a bound string into a BitmapImage for one-way WPF bindings. GetFilePath keeps a name
 * already inside the icons folder and prefixes any other name with iBConstants.iBoltIconsPath, and
 * Convert loads the result as a Uri.
 */
using System;
using System.Windows.Data;
using System.Globalization;
using System.Windows.Media.Imaging;
using System.IO;



namespace TorriMex.iBolt.Utility
{
    public sealed class ImageConverter : IValueConverter
    {
        #region IValueConverter Members

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // A non-string value or a path that is not an absolute Uri throws, and the catch turns
            // that into an empty BitmapImage, as for null or empty input.
            try
            {

                if ((value != null) && ((string)value != String.Empty))
                {
                string imagePath = GetFilePath((string)value);
                return new BitmapImage(new Uri(imagePath));
            }
                return new BitmapImage();
        }
            catch
            {
                return new BitmapImage();
        }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }

        #endregion

        private string GetFilePath(string filename)
        {
            string _Path = null;
            if ((filename != null) && (filename != String.Empty))
            {
                    string path = Path.GetDirectoryName(filename);
                    // Directory parts are compared ignoring case; any other name gets the prefix
                    // concatenated with no separator added.
                    int k =String.Compare(path, Path.GetDirectoryName(iBConstants.iBoltIconsPath),true);
                    if (k == 0)
                    {
                        _Path = filename; 
                    }
                    else
                    {
                         _Path = iBConstants.iBoltIconsPath + filename;
                    }
                    
              }

            return _Path;
        }
    }
}
