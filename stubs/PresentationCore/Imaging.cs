// Stand-in for the image types of WPF's PresentationCore (absent under Mono), for tests only:
// a BitmapImage records the URI it is initialised with; it decodes nothing. The routed event types are
// loaded only (the type of a step's context menu event).
[assembly: System.Reflection.AssemblyVersion("4.0.0.0")]

namespace System.Windows.Media
{
    public abstract class ImageSource
    {
    }
}

namespace System.Windows.Media.Imaging
{
    public class BitmapImage : ImageSource
    {
        private Uri uriSource;
        private bool initializing;

        /// <summary>
        /// As in WPF, the source can be set only between BeginInit and EndInit.
        /// </summary>
        public Uri UriSource
        {
            get { return uriSource; }
            set
            {
                if (!initializing)
                    throw new InvalidOperationException("UriSource must be set between BeginInit and EndInit.");
                uriSource = value;
            }
        }

        public void BeginInit()
        {
            initializing = true;
        }

        public void EndInit()
        {
            if (uriSource == null)
                throw new InvalidOperationException("BitmapImage needs a UriSource.");
            initializing = false;
        }
    }
}

namespace System.Windows
{
    public class RoutedEventArgs : EventArgs
    {
    }

    public delegate void RoutedEventHandler(object sender, RoutedEventArgs e);
}
