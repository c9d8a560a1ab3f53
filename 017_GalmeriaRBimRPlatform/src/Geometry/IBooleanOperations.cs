/*
 * Boolean operations on solids: union, intersection and difference of two solids, a union over a
 * collection that returns a sequence of solids, and a cut by a plane's half-space.
 */
namespace Galmeria.RBim.RPlatform.Geometry
{
	public interface IBooleanOperations
	{
		ISolid Union(
			ISolid first,
			ISolid second);

		System.Collections.Generic.IEnumerable<ISolid> Union(
			System.Collections.Generic.IReadOnlyCollection<ISolid> solids);

		ISolid Intersect(
			ISolid first,
			ISolid second);

		ISolid Difference(
			ISolid first,
			ISolid second);

		ISolid CutWithHalfSpace(
			ISolid solid,
			IPlane plane);
	}
}
