/*
 * Result of projecting onto a curve or face, holding the distance, the UV point and the position.
 */
using Galmeria.Geometry.Objects;
using Galmeria.ValueObjects.Common;

namespace Galmeria.RBim.RPlatform.Geometry
{
	public interface IIntersectionResult
	{
		Distance Distance { get; }
		IUvPoint UvPoint { get; }
		Point3D Position { get; }
	}
}
