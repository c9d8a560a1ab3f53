/*
 * Gives a space's solid and classifies any one face by the type of element that bounds it.
 */
using Galmeria.RBim.RPlatform.General;

namespace Galmeria.RBim.RPlatform.Geometry
{
	public interface ISpatialElementGeometryResult
	{
		ISolid GetSpatialElementGeometry();
		SpatialBoundaryElementType GetBoundaryElementType(IFace face, IRevitDocument document);
	}
}
