/*
 * Curve segments from intersecting a solid with a curve, along with their count.
 */
using System.Collections.Generic;

namespace Galmeria.RBim.RPlatform.Geometry
{
	public interface ISolidCurveIntersection
	{
		int SegmentCount { get; }
		IEnumerable<ICurve> Segments { get; }
	}
}
