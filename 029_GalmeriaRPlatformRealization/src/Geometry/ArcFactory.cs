/*
 * Builds Revit arcs either from a plane, a radius and two angles, or through three points, and
 * wraps each result in Arc.
 */
using Galmeria.Geometry.Objects;
using Galmeria.ValueObjects.Common;
using Galmeria.RBim.RPlatform.Geometry;
using Galmeria.RPlatform.Realization.Extensions;
using Guard;

namespace Galmeria.RPlatform.Realization.Geometry
{
    public sealed class ArcFactory : IArcFactory
    {
        public IArc Create(IPlane plane, Distance radius, Angle startAngle, Angle endAngle)
        {
            Guard.ThrowIf.Argument.IsNull(plane, nameof(plane));
            Guard.ThrowIf.Argument.IsNull(radius, nameof(radius));
            Guard.ThrowIf.Argument.IsNull(startAngle, nameof(startAngle));
            Guard.ThrowIf.Argument.IsNull(endAngle, nameof(endAngle));

            // Revit takes lengths in feet and angles in radians, so the radius and angles are
            // converted first. The plane must be this layer's Plane class.
            var arc = Autodesk.Revit.DB.Arc.Create(((Plane)plane).RevitPlane, radius.GetValueInFt().Value, startAngle.GetValueInRadians().Value, endAngle.GetValueInRadians().Value);

            return new Arc(arc);
        }

        public IArc Create(Position3D startPosition, Position3D endPosition, Position3D arcPosition)
        {
            Guard.ThrowIf.Argument.IsNull(startPosition, nameof(startPosition));
            Guard.ThrowIf.Argument.IsNull(endPosition, nameof(endPosition));
            Guard.ThrowIf.Argument.IsNull(arcPosition, nameof(arcPosition));

            // The arc runs from startPosition to endPosition and passes through arcPosition.
            var arc = Autodesk.Revit.DB.Arc.Create(startPosition.ToXyz(), endPosition.ToXyz(), arcPosition.ToXyz());

            return new Arc(arc);
        }
    }
}
