/*
 * Geometry instance that gives its geometry either as placed or as defined by its symbol.
 */
namespace Galmeria.RBim.RPlatform.Geometry
{
	public interface IGeometryInstance : IGeometryObject
	{
		IGeometryElement GetInstanceGeometry();
		IGeometryElement GetSymbolGeometry();
	}
}
