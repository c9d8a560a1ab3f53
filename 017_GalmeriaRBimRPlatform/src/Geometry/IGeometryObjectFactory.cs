/*
 * Maps one geometry object to another geometry object.
 */
namespace Galmeria.RBim.RPlatform.Geometry
{
	public interface IGeometryObjectFactory
	{
		IGeometryObject Get(IGeometryObject geometryObject);
	}
}
