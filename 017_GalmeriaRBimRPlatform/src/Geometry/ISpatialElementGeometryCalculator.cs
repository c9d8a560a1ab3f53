/*
 * Computes the spatial geometry result for a space element.
 */
using Galmeria.RBim.RPlatform.Types.Mechanical;

namespace Galmeria.RBim.RPlatform.Geometry
{
	public interface ISpatialElementGeometryCalculator
	{
		ISpatialElementGeometryResult GetSpatialElementGeometryResult(ISpace space);
	}
}
