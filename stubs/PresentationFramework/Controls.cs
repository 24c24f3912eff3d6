// Stand-in for the parts of WPF's PresentationFramework that the studio's data classes touch
// outside a window, for tests under Mono only: the binding converter interface ExpConverter
// implements, the menu icon iBMenuEntry makes (an Image holding its size and source), the absent Application, and the
// base of the grid columns that the Flow Data row holds (DataGridTemplateColumn, loaded only), and the base of the
// step's drawn control and of the pick list a data class's attribute names (UserControl, loaded only).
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
    /// <summary>
    /// No WPF application runs here: the VS SDK's ThreadHelper finds none (Current is null) and takes the UI
    /// thread the shell set.
    /// </summary>
    public class Application : Threading.DispatcherObject
    {
        public static Application Current { get { return null; } }
    }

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

    public class DataGridTemplateColumn
    {
    }

    public class UserControl : FrameworkElement
    {
    }
}
