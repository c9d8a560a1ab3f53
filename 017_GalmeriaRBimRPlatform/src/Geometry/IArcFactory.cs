/*
 * Builds arcs in one of two ways: from a plane, a radius and a start and end angle, or from three
 * positions.
 */
using Galmeria.Geometry.Objects;
using Galmeria.ValueObjects.Common;

namespace Galmeria.RBim.RPlatform.Geometry
{
	public interface IArcFactory
	{
		IArc Create(
			IPlane plane,
			Distance radius,
			Angle startAngle,
			Angle endAngle);

		IArc Create(
			Position3D startPosition,
			Position3D endPosition,
			Position3D arcPosition);
	}
}
