/*
 * Creates bounded lines between two points, or unbounded lines through a point along a direction,
 * from either Position3D or Point3D.
 */
using Galmeria.Geometry.Objects;

namespace Galmeria.RBim.RPlatform.Geometry
{
	public interface ILineFactory
	{
		ILine CreateBound(Position3D first, Position3D second);
		ILine CreateBound(Point3D first, Point3D second);
		ILine CreateUnbound(Position3D position, Vector3D direction);
		ILine CreateUnbound(Point3D position, Vector3D direction);
	}
}
