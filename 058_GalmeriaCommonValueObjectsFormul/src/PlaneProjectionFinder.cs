/*
 * Projects points and polylines orthogonally onto a plane. The constructor builds a frame from the
 * plane's origin and unit normal (normal as Z), and keeps both that frame's matrix and its
 * inverse. Each projection maps a point into the plane frame, zeroes Z and maps it back.
 */
using System;
using System.Linq;

using Galmeria.Common.InternationalSystemOfUnits;
using Galmeria.Common.ValueObjects.Common;

using JetBrains.Annotations;


namespace Galmeria.Common.ValueObjects.Formulas
{
    [PublicAPI]
    public sealed class PlaneProjectionFinder
    {
        private        readonly TransformationMatrixStruct _planeToWorldTransform;
        private const           double                    Epsilon = 1.5625e-2;
        private readonly TransformationMatrixStruct      _worldToPlaneTransform;


        public PlaneProjectionFinder(Plane3D plane)
        {
            Guard.ThrowIf.Argument.IsNull(plane, nameof(plane));

            Vector3 Z_AXIS = plane.Normal.Normalize();

            // The helper axis must not be parallel to the normal, or the cross product is near
            // zero. When the normal is close to world Z (|X| and |Y| both under 1/64), world Y is
            // used instead: normal (0,0,1) gives Z×Z = 0 but Y×Z = (1,0,0).
            Vector3 X_AXIS = (Math.Abs(Z_AXIS.X) < Epsilon && Math.Abs(Z_AXIS.Y) < Epsilon
                                     ? Vector3.YAxis.CrossProduct(Z_AXIS)
                     : Vector3.ZAxis.CrossProduct(Z_AXIS))
               .Normalize();

            // Z and X are perpendicular unit vectors, so this is unit length and gives a
            // right-handed frame.
            Vector3 Y_AXIS = Z_AXIS.CrossProduct(X_AXIS);

            _planeToWorldTransform = new TransformationMatrixStruct(plane.Origin, X_AXIS, Y_AXIS, Z_AXIS);
            // Inverted once here so that each projection only multiplies.
            _worldToPlaneTransform = _planeToWorldTransform.Inverse();
        }


        /// <summary>
        /// Takes the point into the plane's frame, drops its height above the plane and takes it back.
        /// </summary>
        [Pure]
        public Position3D GetProjection(Position3D position)
        {
            Position3D inPlane = position * _worldToPlaneTransform;

            return new Position3D(inPlane.X, inPlane.Y, Meter.Zero) * _planeToWorldTransform;
        }


        [Pure]
        public Polyline3D GetProjection(Polyline3D polyline)
        {
            Guard.ThrowIf.Argument.IsNull(polyline, nameof(polyline));

            // Each vertex is projected on its own, so the count and order of vertices are kept.
            return new Polyline3D(polyline.Vertices.Select(v => GetProjection(v))
                                          .ToList());
        }
    }
}
