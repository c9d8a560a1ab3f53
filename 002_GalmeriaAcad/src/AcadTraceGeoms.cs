/*
 * Plain holder for a trace's vertex list, a spline-approximation flag and start and end direction
 * points; the vertex list starts null.
 */
using System.Collections.Generic;
using Galmeria.Platform;

namespace Galmeria.Acad
{
	public class AcadTraceGeoms
	{
		public List<Point3d> TraceVertecies { get; set; }
		public bool IsSplineAproximation { get; set; }
		public Point3d StartVector { get; set; }
		public Point3d EndVector { get; set; }

		public AcadTraceGeoms()
		{
		}
	}
}
