using Galmeria.Common.InternationalSystemOfUnits.Access;

namespace Galmeria.Geometry.Axes
{
    /// <summary>
    /// The trace surface is the side of the straight box of <see cref="TraceParameters"/>: in the trace's own frame its
    /// profile (XSize along X, YSize along Y, centred on the axis) runs from zero to the trace length along Z.
    /// </summary>
    public static partial class PositionOnTraceSurfaceHelper
    {
        private static readonly double Epsilon = ValueObjectsAccess.Meter.ValueInMeter(Meter.Epsilon);

        /// <summary>
        /// On success <paramref name="axisPointInWCS"/> is the axis point level with the surface point, and
        /// <paramref name="transformedOnPlaneSurfacePoint"/> is the surface point in the trace's frame, moved onto the
        /// profile plane (Z = 0).
        /// </summary>
        public static bool TryGetAxisPointAndTransformedOnPlaneSurfacePoint(
            in TraceParameters traceParameters,
            in Position3D surfacePointInWCS,
            out Position3D axisPointInWCS,
            out Position3D transformedOnPlaneSurfacePoint)
        {
            axisPointInWCS = default;
            transformedOnPlaneSurfacePoint = default;

            if (!TryGetLocalSurfacePoint(traceParameters, surfacePointInWCS, out var x, out var y, out var z))
            {
                return false;
            }

            var zero = Meter.Zero;
            axisPointInWCS = new Position3D(zero, zero, ValueObjectsAccess.Meter.FromMeter(z)) * traceParameters.Transformation;
            transformedOnPlaneSurfacePoint = new Position3D(ValueObjectsAccess.Meter.FromMeter(x), ValueObjectsAccess.Meter.FromMeter(y), zero);
            return true;
        }

        /// <summary>
        /// The outward normal of the trace surface at the point, in WCS.
        /// </summary>
        public static bool TryGetNormalAtSurfacePoint(
            in TraceParameters traceParameters,
            in Position3D surfacePointInWCS,
            out Vector3 normal)
        {
            normal = default;

            if (!TryGetLocalSurfacePoint(traceParameters, surfacePointInWCS, out var x, out var y, out _))
            {
                return false;
            }

            var (a, b) = HalfSizes(traceParameters);
            Vector3 localNormal = traceParameters.Profile == PipeProfileType.Ellipse
                ? new Vector3(x / (a * a), y / (b * b), 0).Normalize()
                : Math.Abs(x) / a >= Math.Abs(y) / b
                    ? new Vector3(Math.Sign(x), 0, 0)
                    : new Vector3(0, Math.Sign(y), 0);

            normal = localNormal * traceParameters.Transformation;
            return true;
        }

        private static bool TryGetLocalSurfacePoint(in TraceParameters traceParameters, in Position3D surfacePointInWCS,
            out double x, out double y, out double z)
        {
            var local = surfacePointInWCS * traceParameters.Transformation.Inverse();
            x = ValueObjectsAccess.Meter.ValueInMeter(local.X);
            y = ValueObjectsAccess.Meter.ValueInMeter(local.Y);
            z = ValueObjectsAccess.Meter.ValueInMeter(local.Z);

            var length = ValueObjectsAccess.Meter.ValueInMeter(traceParameters.GetBoundingBoxWithoutTransformation().Max.Z);
            if (z < -Epsilon || z > length + Epsilon)
            {
                return false;
            }

            var (a, b) = HalfSizes(traceParameters);
            switch (traceParameters.Profile)
            {
                case PipeProfileType.Ellipse:
                    // The point is on the ellipse when its distance from the axis matches the ellipse's in that direction.
                    var scale = Math.Sqrt(x * x / (a * a) + y * y / (b * b));
                    return Math.Abs(scale - 1) * Math.Sqrt(x * x + y * y) <= Epsilon * Math.Max(scale, 1);

                case PipeProfileType.Rect:
                    var insideX = Math.Abs(x) <= a + Epsilon;
                    var insideY = Math.Abs(y) <= b + Epsilon;
                    return insideX && insideY && (Math.Abs(x) >= a - Epsilon || Math.Abs(y) >= b - Epsilon);

                default:
                    throw new ArgumentOutOfRangeException(nameof(traceParameters), traceParameters.Profile, null);
            }
        }

        private static (double A, double B) HalfSizes(in TraceParameters traceParameters) =>
            (ValueObjectsAccess.Meter.ValueInMeter(traceParameters.XSize.Meter) / 2,
                ValueObjectsAccess.Meter.ValueInMeter(traceParameters.YSize.Meter) / 2);
    }
}
