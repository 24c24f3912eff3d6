/*
 * Maps a corner of a WPF element into the coordinate space of another element. It uses the
 * transform between the two visuals and the element's rendered size, and the two-argument overload
 * uses the top-left corner.
 */
using System.Windows;

namespace TorriMex.iBolt.Classes
{
    public static class Position
    {
        public enum Corner
        {
            LeftTop, LeftBottom, RightTop, RightBottom
        };

        public static Point GetRelativePosition(FrameworkElement e, FrameworkElement relativeTo)
        {
            return GetRelativePosition(e, relativeTo, Corner.LeftTop);
        }

        public static Point GetRelativePosition(FrameworkElement e, FrameworkElement relativeTo, Corner p)
        {
            // ActualWidth and ActualHeight are zero until the element has been laid out, so before
            // layout every corner maps to the same point as LeftTop.
            System.Windows.Media.GeneralTransform r = e.TransformToVisual(relativeTo);

            Point offset = new Point();

            if (p == Corner.LeftTop)
            {
                offset = r.Transform(new Point(0, 0));
            }
            if (p == Corner.LeftBottom)
            {
                offset = r.Transform(new Point(0, e.ActualHeight));
            }
            if (p == Corner.RightTop)
            {
                offset = r.Transform(new Point(e.ActualWidth, 0));
            }
            if (p == Corner.RightBottom)
            {
                offset = r.Transform(new Point(e.ActualWidth, e.ActualHeight));
            }

            return offset;
        }
    }
}
