/*
 * Produces a solid with the given transform applied.
 */
namespace Galmeria.RBim.RPlatform.Geometry
{
	public interface ISolidUtils
	{
		ISolid CreateTransformed(ISolid solid, ITransform transform);
	}
}
