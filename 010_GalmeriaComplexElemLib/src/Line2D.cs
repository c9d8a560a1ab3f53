using System;
using Galmeria.Acad;

namespace Galmeria.ComplexElemLib
{
    /// <summary>
    /// A line in the XY plane through two points (their Z is kept but not used), as the star elements draw their
    /// branches and smoothings.
    /// </summary>
    public class Line2D
    {
        public Line2D(Point3d start, Point3d end)
        {
            Start = start;
            End = end;
        }

        public Point3d Start { get; private set; }

        public Point3d End { get; private set; }

        public double Lenght
        {
            get
            {
                double dx = End.X - Start.X, dy = End.Y - Start.Y;
                return Math.Sqrt(dx * dx + dy * dy);
            }
        }

        /// <summary>The unsigned angle between the two lines' directions, 0 to pi radians.</summary>
        public double AngleBetweenLine(Line2D other)
        {
            double ax = End.X - Start.X, ay = End.Y - Start.Y;
            double bx = other.End.X - other.Start.X, by = other.End.Y - other.Start.Y;
            double lengths = Math.Sqrt(ax * ax + ay * ay) * Math.Sqrt(bx * bx + by * by);
            if (lengths == 0)
                return 0;
            double cos = (ax * bx + ay * by) / lengths;
            return Math.Acos(Math.Max(-1, Math.Min(1, cos)));
        }

        /// <summary>
        /// Where the two (endless) lines cross; false when they are parallel. The point takes this line's start Z.
        /// </summary>
        public bool GetIntersectPoint(Line2D other, out Point3d point)
        {
            double ax = End.X - Start.X, ay = End.Y - Start.Y;
            double bx = other.End.X - other.Start.X, by = other.End.Y - other.Start.Y;
            double denominator = ax * by - ay * bx;
            if (Math.Abs(denominator) < 1e-12)
            {
                point = Point3d.Invalid;
                return false;
            }
            double t = ((other.Start.X - Start.X) * by - (other.Start.Y - Start.Y) * bx) / denominator;
            point = new Point3d(Start.X + t * ax, Start.Y + t * ay, Start.Z);
            return true;
        }
    }
}
