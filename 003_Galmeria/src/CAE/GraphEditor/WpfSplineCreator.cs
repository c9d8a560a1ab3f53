using System;
using System.Windows;
using System.Windows.Media;

namespace Galmeria.CAE.GraphEditor
{

	internal static class WpfSplineCreator
	{

		/// <summary>
		/// Returns null for a null or empty list. The figure starts at pts[0] because Segment never
		/// emits the t = 0 point.
		/// </summary>
		internal static PathFigure CreateSpline(System.Windows.Media.PointCollection pts, double tension, DoubleCollection tensions, bool isClosed, bool isFilled, double tolerance)
		{
			if (pts == null || pts.Count < 1)
				return null;


			// create dummy PathGeometry for PathFigure
			PathFigure pgFigure = new PathFigure();
			pgFigure.IsClosed = isClosed;
			pgFigure.IsFilled = isFilled;
			pgFigure.StartPoint = pts[0];

			pgFigure.Segments.Add(CreateSplineLine(pts, tension, tensions, isClosed, isFilled, tolerance));

			// Adding the figure to a geometry gives it a parent; the geometry itself is not
			// returned.
			PathGeometry dummyPathGeometry = new PathGeometry();
			dummyPathGeometry.Figures.Add(pgFigure);

			return pgFigure;
		}

		public static PolyLineSegment CreateSplineLine(PointCollection pts, double tension, DoubleCollection tensions, bool isClosed, bool isFilled, double tolerance)
		{
			if (pts == null || pts.Count < 1)
				return null;


			PolyLineSegment polyLineSegment = new PolyLineSegment();

			if (pts.Count < 2)
			{
				// A single point yields an empty segment; the figure then holds just its start
				// point.
				return polyLineSegment;
			}

			// handle special case of two points:
			else if (pts.Count == 2)
			{
				if (!isClosed)
				{
					// draw curve equal to a straight line
					Segment(polyLineSegment.Points, pts[0], pts[0], pts[1], pts[1], tension, tension, tolerance);
				}
				else
				{
					// draw a circle connecting the two points
					Segment(polyLineSegment.Points, pts[1], pts[0], pts[1], pts[0], tension, tension, tolerance);
					// The second half of the two-point loop, returning from pts[1] to pts[0].
					Segment(polyLineSegment.Points, pts[0], pts[1], pts[0], pts[1], tension, tension, tolerance);
				}
			}
			// at least three points
			else
			{
				bool useTensions = (tensions != null && tensions.Count > 0);

				for (int i = 0; i < pts.Count; i++)
				{
					// Per-point tensions wrap around with modulo, so a list shorter than the point
					// count is reused cyclically.
					double T1 = useTensions ? tensions[i % tensions.Count] : tension;
					double T2 = useTensions ? tensions[(i + 1) % tensions.Count] : tension;

					if (i == 0)
					{
						// if not closed, the first segment will be a warped 
						// of a regular segment into straight line
						Segment(polyLineSegment.Points, isClosed ? pts[pts.Count - 1] : pts[0], pts[0], pts[1], pts[2], T1, T2, tolerance);
					}
					else if (i == pts.Count - 2)
					{
						// if not closed, the last segment will be a warped 
						// of a regular segment into straight line
						Segment(polyLineSegment.Points, pts[i - 1], pts[i], pts[i + 1], isClosed ? pts[0] : pts[i + 1], T1, T2, tolerance);
					}
					else if (i == pts.Count - 1)
					{
						// On an open curve the last index adds nothing, since pts[i] is already
						// the end point.
						if (isClosed)
						{
							// use first two points for end points
							Segment(polyLineSegment.Points, pts[i - 1], pts[i], pts[0], pts[1], T1, T2, tolerance);
						}
					}
					else
					{
						Segment(polyLineSegment.Points, pts[i - 1], pts[i], pts[i + 1], pts[i + 2], T1, T2, tolerance);
					}
				}
			}
			return polyLineSegment;
		}


		/// <summary>
		/// Evaluates a cardinal-style cubic between pt1 and pt2, with pt0 and pt3 only setting the
		/// end tangents scaled by T1 and T2.
		/// </summary>
		static void Segment(PointCollection points, Point pt0, Point pt1, Point pt2, Point pt3, double T1, double T2, double tolerance)
		{
			// parameters for cubic polynomial 
			double ax = T1 * (pt2.X - pt0.X);
			double ay = T1 * (pt2.Y - pt0.Y);
			double bx = T2 * (pt3.X - pt1.X);
			double by = T2 * (pt3.Y - pt1.Y);


			// Coefficients are chosen so the cubic gives pt1 at t = 0 and pt2 at t = 1.
			double cx = ax + bx + 2 * pt1.X - 2 * pt2.X;
			double cy = ay + by + 2 * pt1.Y - 2 * pt2.Y;
			double dx = -2 * ax - bx - 3 * pt1.X + 3 * pt2.X;
			double dy = -2 * ay - by - 3 * pt1.Y + 3 * pt2.Y;
			double ex = ax;
			double ey = ay;
			double fx = pt1.X;
			double fy = pt1.Y;

			// Sample count is the Manhattan distance between the two inner points divided by
			// tolerance, truncated; e.g. a 10 by 5 span with tolerance 0.5 gives 30. A count below
			// 2 adds no points, and a zero tolerance divides by zero.
			int numPts = (int)((Math.Abs(pt1.X - pt2.X) + Math.Abs(pt1.Y - pt2.Y)) / tolerance);

			// Draw the curve
			for (int i = 1; i < numPts; i++)
			{
				// Index runs 1 to numPts-1, so t goes from 1/(numPts-1) up to exactly 1; t = 0 is
				// skipped because pt1 is already the previous segment's end or the figure start.
				double t = (double)i / (double)(numPts - 1);

				Point pt = new Point();

				pt.X = cx * t * t * t + dx * t * t + ex * t + fx;
				pt.Y = cy * t * t * t + dy * t * t + ey * t + fy;

				points.Add(pt);
			}
		}
	}

}
