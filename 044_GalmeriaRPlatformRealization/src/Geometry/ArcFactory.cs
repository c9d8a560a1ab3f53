/*
 * Creates platform arcs from Revit arcs built either on a plane with a radius and start and end
 * angles, or through three positions.
 */
namespace Galmeria.RPlatform.Realization.Geometry
{
	using Autodesk.Revit.DB;
	using Galmeria.RBim.RPlatform.Geometry;
	using Galmeria.ValueObjects.Common;
	using Galmeria.Geometry.Objects;
	using RPlatform.Realization.Extensions;

	public sealed class ArcFactory : IArcFactory
	{
		public IArc Create(IPlane plane, Distance radius, Angle startAngle, Angle endAngle)
		{
			Guard.ThrowIf.Argument.IsNull(plane, nameof(plane));
			Guard.ThrowIf.Argument.IsNull(radius, nameof(radius));
			Guard.ThrowIf.Argument.IsNull(startAngle, nameof(startAngle));
			Guard.ThrowIf.Argument.IsNull(endAngle, nameof(endAngle));

			// Revit works in feet and radians, so the radius is converted to feet and the angles
			// to radians. The plane must be the platform's Plane wrapper, or the cast throws.
			return new Arc(Autodesk.Revit.DB.Arc.Create(((Plane) plane).RevitPlane, radius.GetValueInFt().Value,
				startAngle.GetValueInRadians().Value, endAngle.GetValueInRadians().Value));
		}

		public IArc Create(Position3D startPosition, Position3D endPosition, Position3D arcPosition)
		{
			Guard.ThrowIf.Argument.IsNull(startPosition, nameof(startPosition));
			Guard.ThrowIf.Argument.IsNull(endPosition, nameof(endPosition));
			Guard.ThrowIf.Argument.IsNull(arcPosition, nameof(arcPosition));

			// The arc runs from startPosition to endPosition and passes through arcPosition.
			return new Arc(Autodesk.Revit.DB.Arc.Create(startPosition.ToXyz(),
				endPosition.ToXyz(), arcPosition.ToXyz()));
		}
	}
}
