/*
 * Kind of element that bounds a space face; values start at 1, so the default value 0 names no
 * member.
 */
namespace Galmeria.RBim.RPlatform.Geometry
{
	public enum SpatialBoundaryElementType
	{
		Wall = 1,
		Ceiling = 2,
		Floor = 3,
		NotBounding = 4
	}
}
