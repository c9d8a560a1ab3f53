/*
 * Stores one isoline as an ordered list of 2D points with a color and an illumination value.
 * Points enter through AddPoint, which drops a repeat of the last point and moves other repeats to
 * the end. Merge and ConnectIfNear use AddPoint to join two lines whose first points, or whose
 * last points, lie within one grid step. GetCadPoints turns the points into drawing coordinates by
 * adding the lower-left corner of a contour's bounding box, and Contains compares lines by point
 * membership.
 */
using Galmeria.Acad;
using Galmeria.Utils;
using System.Collections.Generic;
using System.Windows;

namespace Galmeria.Electrica
{
    public class Isoline : IEnumerable<Point>
    {
        /// <summary>
        /// Kept in drawing order; the indexer setter writes here directly and bypasses AddPoint's
        /// handling of repeats.
        /// </summary>
        List<Point> points;

        public Isoline(double illumintaion, CwColor color)
        {
            points = new List<Point>();
            Color = color;
            Illumination = illumintaion;
        }

        public CwColor Color { get; set; }
        public double Illumination { get; set; }

        public Point this[int i]
        {
            get { return points[i]; }
            set { points[i] = value; }
        }

        public int Length
        {
            get { return points.Count; }
        }

        public void Reverse()
        {
            points.Reverse();
        }

        /// <summary>
        /// Each point goes through AddPoint, so points repeated in the incoming line are handled as
        /// in AddPoint rather than copied as they are.
        /// </summary>
        public void Merge(Isoline isoline)
        {
            foreach (Point item in isoline)
            {
                AddPoint(item);
            }
        }

        public IEnumerator<Point> GetEnumerator()
        {
            return points.GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        /// <summary>
        /// Requires both isolines to be non-empty. When the start points are within one grid step,
        /// the other line is added at the front of this one by reversing, merging and reversing
        /// back. Otherwise, when the end points are within one grid step, the other line is reversed,
        /// added at the end of this one and reversed back.
        /// </summary>
        public bool ConnectIfNear(Isoline isoline, IDotFieldSettings settings)
        {
            bool result = false;

            if (IsNear(points[0], isoline[0], settings))
            {
                points.Reverse();
                Merge(isoline);
                points.Reverse();
                result = true;
            }
            else if (IsNear(points[points.Count - 1], isoline[isoline.Length - 1], settings))
            {
                isoline.Reverse();
                Merge(isoline);
                isoline.Reverse();
                result = true;
            }
            return result;
        }

        public void AddPoint(Point point)
        {
            if (points.Count == 0)
            {
                points.Add(point);
                return;
            }

            // Takes the last occurrence, so only the latest copy of a repeated point decides which
            // case applies.
            int lastIndex = points.LastIndexOf(point);

            if (lastIndex == points.Count - 1)
            {
                return;
            }

            if (lastIndex == -1)
            {
                points.Add(point);
                return;
            }

            // The point matches only the first entry: it is appended to close the line, except
            // when the line has exactly two points. Example: [A,B] plus A stays [A,B]; [A,B,C]
            // plus A becomes [A,B,C,A].
            if (lastIndex == 0)
            {
                if (points.Count != 2)
                {
                    points.Add(point);
                }
            }
            else
            {
                // The point sits inside the line: its earlier copy swaps places with the last
                // entry. Example: [A,B,C,D] plus B gives lastIndex 1, so the result is [A,D,C,B].
                if (lastIndex != points.Count - 1)
                {
                    points[lastIndex] = points[points.Count - 1];
                    points[points.Count - 1] = point;
                }
            }
        }

        public static bool IsNear(Point p1, Point p2, IDotFieldSettings settings)
        {
            // Each step is rounded up, and both axes must pass. Example: StepX 2.5 rounds to 3, so
            // points 3 apart in X count as near and points 3.1 apart do not.
            return (System.Math.Abs(p1.X - p2.X) <= System.Math.Ceiling(settings.StepX)) && (System.Math.Abs(p1.Y - p2.Y) <= System.Math.Ceiling(settings.StepY));
        }

        public Point3d[] GetCadPoints(AcadContour contour)
        {
            List<Point3d> result = new List<Point3d>();

            // Reads the first curve point, so the contour needs at least one; the loop then lowers
            // X and Y separately to the smallest value of each.
            var pntZero = contour.CurvePnts[0];

            foreach (var pnt in contour.CurvePnts)
            {
                if (pntZero.X > pnt.X)
                {
                    pntZero.X = pnt.X;
                }
                if (pntZero.Y > pnt.Y)
                {
                    pntZero.Y = pnt.Y;
                }
            }

            for (int i = 0; i < points.Count; i++)
            {
                // Skips a point equal to the one before it; Z is always 0.
                if ((i <= 0) || !(points[i - 1] == points[i]))
                {
                    result.Add(new Point3d(points[i].X + pntZero.X, points[i].Y + pntZero.Y, 0));
                }
            }
            return result.ToArray();
        }

        public static bool IsolineContains(Isoline isoline1, Isoline isoline2)
        {
            return isoline1.Contains(isoline2) || isoline2.Contains(isoline1);
        }

        public bool Contains(Isoline isoline)
        {
            // Starts true, so an empty argument counts as contained; the order and count of points
            // are not compared.
            bool result = true;

            foreach (var point in isoline)
            {
                if (!points.Contains(point))
                {
                    result = false;
                    break;
                }
            }

            return result;
        }
    }
}
