using System;
using System.Globalization;
using System.IO;
using System.Windows;
using System.Windows.Data;
using System.Windows.Media.Imaging;


namespace TorriMex.iBolt.Repositories.Editor
{

    /// <summary>
    /// Get "value", the string in the binding and convert 
    /// to full icon path before using the control
    /// I had to come up with this idea due to the fact
    /// that we changed the image path dynamically when running 
    /// iBolt and we don't allow to user to pick image file who 
    /// was not added to iBolt ( file is not located in 
    /// iBConstants.iBoltIconsPath folder )
    /// </summary>
    public sealed class ImageConverter : IValueConverter
    {
        #region IValueConverter

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            BitmapSource retVal = null;

            try
            {
                // A non-string value throws on the cast and lands in the catch, so any bad binding
                // shows an empty image instead of breaking the view.
                if ((value != null) && ((string)value != ""))
                {
                    string filepath = GetFilePath((string)value);

                    // A relative result makes this constructor throw, which is caught and yields
                    // an empty image.
                    Uri uri = new Uri(filepath);
                    retVal = new BitmapImage(uri);
                }
                else
                {
                    retVal = new BitmapImage();
                }
               
                
            }
            catch
            {
                retVal = new BitmapImage();
            }

            return retVal;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }


        private string GetFilePath(string filename)
        {
            string retVal = null;
            if (filename != null && filename != "")
            {
                string componentLocation = System.IO.Path.GetDirectoryName(filename);
                // Names already inside the icons folder are kept as they are, so a full path saved
                // earlier is not prefixed a second time.
                if (String.Compare(componentLocation, System.IO.Path.GetDirectoryName(iBConstants.iBoltIconsPath), true) == 0)
                {
                    retVal = filename;
                }
                else
                {
                    // A bare name is appended straight onto the folder path, so iBoltIconsPath
                    // must end with a separator for the result to be valid.
                    retVal = iBConstants.iBoltIconsPath + filename;
                }

            }

            return retVal;
        }
        #endregion
    }
}
