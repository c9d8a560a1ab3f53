using Galmeria.Common.ValueObjects.Common;

namespace Galmeria.Geometry.Axes
{
    /// <summary>
    /// Calculations for position on trace surface helpers.
    /// </summary>
    public static partial class PositionOnTraceSurfaceHelper
    {
        /// <summary>
        ///     Tries to get a trace axis point through a trace surface point.
        ///     This point is calculated by curved trace expandability transformation on the trace axis.
        /// </summary>
        /// <param name="traceParameters">The trace parameters.</param>
        /// <param name="surfacePointInWCS">Trace surface point defined in WCS.</param>
        /// <param name="axisPointInWCS">
        ///     On successful exit, the trace axis point in WCS that corresponds to the specified surface point; otherwise,
        ///     <see cref="Galmeria.Common.ValueObjects.Common.Position3D.Undefined" />.
        /// </param>
        /// <returns>
        ///     <b>true</b> if <paramref name="axisPointInWCS" /> successfully defined; otherwise, <b>false</b>.
        /// </returns>
        public static bool TryGetAxisPointForSurfacePoint(
            in TraceParameters traceParameters,
            in Position3D surfacePointInWCS,
            out Position3D axisPointInWCS)
        {
            // Only the axis point is needed here; the flattened surface point is discarded.
            return TryGetAxisPointAndTransformedOnPlaneSurfacePoint(in traceParameters, in surfacePointInWCS, out axisPointInWCS, out _);
        }

        /// <summary>
        ///     Determines where <paramref name="surfacePointInWCS">the point</paramref> lies within a specified
        ///     trace <paramref name="traceParameters">parameters</paramref>.
        /// </summary>
        /// <param name="traceParameters">The trace parameters.</param>
        /// <param name="surfacePointInWCS">Trace surface point defined in WCS.</param>
        /// <returns>true if <paramref name="surfacePointInWCS" /> lies inside <paramref name="traceParameters" />, false if else.</returns>
        public static bool ContainsPointOnSurface(
            in TraceParameters traceParameters,
            in Position3D surfacePointInWCS)
        {
            // A point counts as on the surface exactly when an axis point can be found for it.
            return TryGetAxisPointAndTransformedOnPlaneSurfacePoint(in traceParameters, in surfacePointInWCS, out _, out _);
        }

        /// <summary>
        /// Выполняет проверку попадания точки на поверхность детали.
        /// Применяется для расчёта отвода, так как вектор направления на точку отвода уже задан.
        /// </summary>
        /// <param name="traceParameters">The trace parameters.</param>
        /// <param name="surfacePointInWCS">Trace surface point defined in WCS.</param>
        /// <param name="direction">Точка попадания должна находиться в этом направлении вдоль нормали к поверхности детали.</param>
        /// <returns>Да, если точка попала на поверхность детали, и находится в направлении по нормали к ней, иначе нет.</returns>
        public static bool ContainsPointOnSurfaceDirectedInward(
            in TraceParameters traceParameters,
            in Position3D surfacePointInWCS,
            in Vector3 direction)
        {
            return TryGetNormalAtSurfacePoint(in traceParameters, in surfacePointInWCS, out var normalAtPoint)
                   && normalAtPoint.DotProduct(in direction) < 0d;
        }
    }
}
