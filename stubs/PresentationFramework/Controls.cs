// Stand-in for the parts of WPF's PresentationFramework that the studio's data classes touch
// outside a window, for tests under Mono only: the binding converter interface ExpConverter
// implements, and the menu icon iBMenuEntry makes (an Image holding its size and source).
using System.Globalization;
using System.Windows.Media;

namespace System.Windows.Data
{
    public interface IMultiValueConverter
    {
        object Convert(object[] values, Type targetType, object parameter, CultureInfo culture);
        object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture);
    }
}

namespace System.Windows
{
    public class FrameworkElement
    {
        public double Width { get; set; } = double.NaN;
        public double Height { get; set; } = double.NaN;
    }
}

namespace System.Windows.Controls
{
    public class Image : FrameworkElement
    {
        public ImageSource Source { get; set; }
    }
}
