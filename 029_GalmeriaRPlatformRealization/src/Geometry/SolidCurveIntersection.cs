/*
 * Wraps the result of intersecting a Revit solid with a curve and presents its segments as
 * platform curves.
 */
using System.Collections.Generic;
using Galmeria.RBim.RPlatform.Geometry;
using Guard;
using SolidCurveIntersectionImplementation = Autodesk.Revit.DB.SolidCurveIntersection;

namespace Galmeria.RPlatform.Realization.Geometry
{
	public sealed class SolidCurveIntersection : ISolidCurveIntersection
	{
		private readonly SolidCurveIntersectionImplementation _revitIntersection;

		public SolidCurveIntersection(SolidCurveIntersectionImplementation revitIntersection)
		{
			Guard.ThrowIf.Argument.IsNull(revitIntersection, nameof(revitIntersection));
			_revitIntersection = revitIntersection;
		}

		public int SegmentCount => _revitIntersection.SegmentCount;

		public IEnumerable<ICurve> Segments
		{
			get
			{
				// Lazy: each enumeration walks the Revit result again and wraps every segment in a
				// new Curve, so repeated reads give distinct wrappers.
				foreach (Autodesk.Revit.DB.Curve segment in _revitIntersection)
					yield return new Curve(segment);
			}
		}
	}
}
