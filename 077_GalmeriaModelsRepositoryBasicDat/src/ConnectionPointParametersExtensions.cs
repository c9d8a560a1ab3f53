/*
 * Geometry helpers for connection points: locating a trace axis point on the section and turning
 * one connection's frame to match another's. AlignOrientationByOtherConnection first lines the
 * reference frame up with the victim's pipe direction. For non-round profiles it then snaps the
 * in-plane axes to the nearest quarter turn of the victim's own frame. Finally it moves the frame
 * to the victim's position and swaps width and height when the Y axis ends up perpendicular to the
 * old one.
 */
using Galmeria.Common.ValueObjects.Common;
using Galmeria.Extensions;

using static Galmeria.Common.ValueObjects.Common.Angle;

namespace Galmeria.ModelsRepository.BasicData
{
    public static class ConnectionPointParametersExtensions
    {
        /// <summary>
        /// Tolerance shared by the vector zero, angle and codirection checks in this class.
        /// </summary>
        private const double DefaultAngleEpsilon = 1e-05;

        /// <summary>
        /// Each pair holds the multipliers of half the width and half the height, with signs giving
        /// the side of the centre; MiddleCenter has no entry.
        /// </summary>
        private static readonly IReadOnlyDictionary<TraceAxisKind, (double, double)> TraceAxisMultipliers =
            new Dictionary<TraceAxisKind, (double, double)>
            {
                { TraceAxisKind.TopLeft, (1, 1) },
                { TraceAxisKind.TopCenter, (0, 1) },
                { TraceAxisKind.TopRight, (-1, 1) },
                { TraceAxisKind.MiddleLeft, (1, 0) },
                { TraceAxisKind.MiddleRight, (-1, 0) },
                { TraceAxisKind.BottomLeft, (1, -1) },
                { TraceAxisKind.BottomCenter, (0, -1) },
                { TraceAxisKind.BottomRight, (-1, - 1) },
            };

        /// <summary>
        /// The point of the given trace axis kind on the connection's section: the centre shifted by
        /// the kind's multipliers of the half-width and half-height. As in ProfileContour, the
        /// width runs along the local Y axis and the height along the local X axis; kinds without
        /// multipliers (MiddleCenter) give the centre.
        /// </summary>
        public static Position3D GetTraceAxisPosition(this ConnectionPointParameters connection, TraceAxisKind traceAxisKind)
        {
            Guard.ThrowIf.Argument.IsStructNotInitialized(connection.IsInitialized, nameof(connection));

            // A kind missing from the table yields (0, 0), so the position falls back to the
            // centre.
            var (widthMultiplier, heightMultiplier) = TraceAxisMultipliers.GetValueOrDefault(traceAxisKind);

            // Example: width 0.4 m, height 0.2 m, TopLeft (1, 1) gives the centre + 0.2 m along Y
            // + 0.1 m along X; BottomRight gives the same offsets negated.
            return connection.Position
                + connection.Matrix.YAxis() * (connection.Width.Meter * (widthMultiplier / 2))
                + connection.Matrix.XAxis() * (connection.Height.Meter * (heightMultiplier / 2));
        }

        /// <summary>
        /// Повернуть КС victim к КС reference так, чтобы выровнять оси X, Y
        /// Для не круглых соединений используются дополнительные фичи типа AlignXyAxesForCodirectionalPlanes.
        /// </summary>
        public static ConnectionPointParameters AlignOrientationByOtherConnection(
            this ConnectionPointParameters victim,
            ConnectionPointParameters reference)
        {
            Guard.ThrowIf.Argument.IsStructNotInitialized(victim.IsInitialized, nameof(victim));
            Guard.ThrowIf.Argument.IsStructNotInitialized(reference.IsInitialized, nameof(reference));

            var referencePipeDirection = reference.Direction;
            var victimPipeDirection = victim.Direction;

            // A zero cross product means the two pipe directions are parallel or opposite, so
            // there is no unique rotation axis.
            var rotationAxis = referencePipeDirection.CrossProduct(victimPipeDirection);
            TransformationMatrix matrix;
            if (rotationAxis.IsZero(DefaultAngleEpsilon))
            {
                // For opposite directions the reference frame is reversed by negating X and Z, a
                // half turn about Y, so that its Z matches the victim's direction without
                // mirroring the frame.
                if (referencePipeDirection.DotProduct(victimPipeDirection) <= 0)
                {
                    matrix = new TransformationMatrix(
                        reference.Position,
                        -reference.Matrix.XAxis(),
                        reference.Matrix.YAxis(),
                        -reference.Matrix.ZAxis());
                }
                else
                {
                    matrix = reference.Matrix;
                }
            }
            else
            {
                // Rotates the reference frame about the cross-product axis by the angle between
                // the two directions, bringing its Z onto the victim's direction.
                var angle = victimPipeDirection.AngleTo(referencePipeDirection, rotationAxis, DefaultAngleEpsilon);
                matrix = reference.Matrix.RotateCoordinateSystem(rotationAxis, angle);
            }

            if (!victim.IsCircleProfile())
            {
                // Round sections have no preferred in-plane orientation, so only other profiles
                // are snapped to the victim's X and Y.
                matrix = AlignXyAxesForCodirectionalPlanes(matrix, victim.Matrix);
            }
            // True when the new Y axis is perpendicular to the victim's old Y (cosine about zero),
            // that is, the section has turned a quarter turn and width and height must be swapped.
            var height = matrix.YAxis().CosAngleTo(victim.Matrix.YAxis(), DefaultAngleEpsilon).IsZero(DefaultAngleEpsilon);
            // Only the axes come from the aligned frame; the victim keeps its own position.
            matrix = new TransformationMatrix(victim.Position, matrix.XAxis(), matrix.YAxis(), matrix.ZAxis());
            return new ConnectionPointParameters(
                matrix,
                victim.Profile,
                height ? victim.Height : victim.Width,
                height ? victim.Width : victim.Height,
                victim.GetActualAlignmentSlotsCount());
        }

        private static TransformationMatrix AlignXyAxesForCodirectionalPlanes(
            TransformationMatrix victim,
            TransformationMatrix reference)
        {
            var zAxis = victim.ZAxis();
            // Both frames must share the same Z direction, which the earlier steps ensure, so that
            // only a rotation about Z is needed.
            Guard.ThrowIf.Precondition.Failed(zAxis.IsCodirectional(reference.ZAxis(), DefaultAngleEpsilon), "zAxis.IsCodirectional(reference.ZAxis())");

            var yAxis = victim.YAxis();
            // Each call gives the smaller angle from Y to an axis or its opposite, together with
            // the signed axis that gives it.
            var (yAngle, yReferenceAxis) = GetNearestAngleToAxis(yAxis, reference.YAxis());
            var (xAngle, xReferenceAxis) = GetNearestAngleToAxis(yAxis, reference.XAxis());

            // Y already lies on one of the victim's ±X or ±Y axes, so no rotation is needed.
            if (xAngle.Equals(Zero, Epsilon) || yAngle.Equals(Zero, Epsilon))
            {
                return victim;
            }

            // Example: Y at 30° from reference Y and 60° from reference X picks reference Y, and
            // the frame then turns by 30° about Z.
            var rotationAxis = xAngle.LessThan(yAngle, Epsilon) ? xReferenceAxis : yReferenceAxis;
            var angle = rotationAxis.AngleTo(yAxis, zAxis, DefaultAngleEpsilon);
            return victim.RotateCoordinateSystem(zAxis, angle);
        }

        /// <summary>
        /// Найти ближайший угол, лежащий в данной плоскости в сторону данной оси из тех, что образуются при rotationAxis.AngleTo
        /// </summary>
        private static (Angle, Vector3) GetNearestAngleToAxis(Vector3 victim, Vector3 axis)
        {
            var angle = victim.AngleTo(axis, DefaultAngleEpsilon);
            // Assuming AngleTo returns a value in [0, π], this is the angle to the negated axis:
            // 120° to an axis gives 60° to its opposite, and (60°, -axis) is returned.
            var reverseAngle = Pi - angle;
            return angle.LessThan(reverseAngle, Epsilon) ? (angle, axis) : (reverseAngle, -axis);
        }
    }
}
