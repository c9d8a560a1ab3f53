/*
 * Base wrapper over a Revit curve. It exposes endpoints, tessellation, length, projection,
 * distance and evaluation in platform types, converting Revit feet and XYZ into Distance and
 * Position3D.
 */
using System.Collections.Generic;
using System.Linq;
using Galmeria.ValueObjects.Common;
using Galmeria.Geometry.Objects;
using Galmeria.RPlatform.Realization.Extensions;
using Galmeria.RBim.RPlatform.Geometry;
using Autodesk.Revit.DB;

namespace Galmeria.RPlatform.Realization.Geometry
{
	internal class Curve : GeometryObject, ICurve
	{
		public Autodesk.Revit.DB.Curve RevitCurve { get; }

		public Curve(Autodesk.Revit.DB.Curve revitCurve) : base(revitCurve)
		{
			Guard.ThrowIf.Argument.IsNull(revitCurve, nameof(revitCurve));
			RevitCurve = revitCurve;
		}

		public Position3D GetStartPoint()
		{
			// In Revit's endpoint convention, index 0 is the start of the curve and index 1 is its
			// end.
			return RevitCurve.GetEndPoint(0).ToPosition3D();
		}

		public Position3D GetEndPoint()
		{
			return RevitCurve.GetEndPoint(1).ToPosition3D();
		}

		public virtual IList<Position3D> GetPoints()
		{
			// Virtual so derived curves can supply their own point list. The base returns Revit's
			// tessellation points in order.
			return RevitCurve.Tessellate().Select(p => p.ToPosition3D()).ToList();
		}

		public Distance Length => Distance.FromFt(RevitCurve.Length);

		public IIntersectionResult Project(Position3D point)
		{
			var intersectionResult = RevitCurve.Project(point.ToXyz());
			// A null projection from Revit is passed through as null rather than wrapped.
			return intersectionResult is null ? null : new IntersectionResult(intersectionResult);
		}

		public Distance DistanceTo(Position3D point)
		{
			return Distance.FromFt(RevitCurve.Distance(point.ToXyz()));
		}

		/// <summary>
		/// normalized chooses between a parameter on the 0 to 1 normalized range and Revit's raw
		/// curve parameter.
		/// </summary>
		public Position3D Evaluate(double parameter, bool normalized)
		{
			return RevitCurve.Evaluate(parameter, normalized).ToPosition3D();
		}

		public double GetEndParameter(int index)
		{
			return RevitCurve.GetEndParameter(index);
		}
	}
}
