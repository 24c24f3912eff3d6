using System;
using System.Windows;
using System.Windows.Media;
using System.Windows.Shapes;

namespace TorriMex.iBolt.NodeTypes.Flow
{
    /// <summary>
    /// The line from a GoTo step to the step it jumps to: an elliptic arc (radii ArcWidth/2 and
    /// ArcHeight/2) from (X, Y) to (EndX, EndY). As an arrow it is only the arc's last stretch, so
    /// a thick stroke with a triangle end cap draws the arrowhead in the arc's direction.
    /// </summary>
    public class GoToShape : Shape
    {
        public double X { get; set; }

        public double Y { get; set; }

        public double EndX { get; set; }

        public double EndY { get; set; }

        public double ArcWidth { get; set; }

        public double ArcHeight { get; set; }

        public double ArcStartAngle { get; set; }

        public double ArcEndAngle { get; set; }

        public bool isArrow { get; set; }

        protected override Geometry DefiningGeometry
        {
            get
            {
                Point start = new Point(X, Y);
                Point end = new Point(EndX, EndY);
                bool isLargeArc = Math.Abs(ArcEndAngle - ArcStartAngle) > 180;
                PathFigure arc = new PathFigure { StartPoint = start };
                arc.Segments.Add(new ArcSegment(end, new Size(ArcWidth / 2, ArcHeight / 2), 0, isLargeArc, SweepDirection.Clockwise, true));
                PathGeometry geometry = new PathGeometry();
                geometry.Figures.Add(arc);
                if (!isArrow)
                {
                    return geometry;
                }

                Point point;
                Point tangent;
                geometry.GetPointAtFractionLength(1, out point, out tangent);
                Vector direction = new Vector(tangent.X, tangent.Y);
                if (direction.Length == 0)
                {
                    direction = end - start;
                }
                if (direction.Length > 0)
                {
                    direction.Normalize();
                }
                return new LineGeometry(end - direction, end);
            }
        }
    }
}
