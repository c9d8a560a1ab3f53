/*
 * Creates line wrappers from either position or point types. Coordinates are converted to XYZ and
 * passed to the host's bound or unbound line constructors.
 */
using System;
using Galmeria.Geometry.Objects;
using Galmeria.RBim.RPlatform.Geometry;
using Galmeria.RPlatform.Realization.Extensions;
using RevitLine= Autodesk.Revit.DB.Line;

namespace Galmeria.RPlatform.Realization.Geometry
{
    internal sealed class LineFactory:ILineFactory
    {
        public ILine CreateBound(Position3D first, Position3D second)
        {
            if (first == null) throw new ArgumentNullException(nameof(first));
            if (second == null) throw new ArgumentNullException(nameof(second));
            // The host refuses to build a bound line whose two points coincide within its
            // tolerance and throws instead.
            return new Line(RevitLine.CreateBound(first.ToXyz(),second.ToXyz()));
        }

        public ILine CreateBound(Point3D first, Point3D second)
        {
            return new Line(RevitLine.CreateBound(first.ToXyz(), second.ToXyz()));
        }

        /// <summary>
        /// Builds an infinite line through position along direction, with no endpoints.
        /// </summary>
        public ILine CreateUnbound(Position3D position, Vector3D direction)
        {
            if (position == null) throw new ArgumentNullException(nameof(position));
            return new Line(RevitLine.CreateUnbound(position.ToXyz(), direction.ToXyz()));
        }

        public ILine CreateUnbound(Point3D point, Vector3D direction)
        {
            return new Line(RevitLine.CreateUnbound(point.ToXyz(), direction.ToXyz()));
        }
    }
}
