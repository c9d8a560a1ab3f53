/*
 * Finds the first trace axis kind at which the axis lines through two connection points meet or
 * coincide. MiddleCenter is tried before the other kinds, and ByStructureAxis is never tried.
 */
namespace Galmeria.Geometry.Axes;

public static partial class TraceAxisKindHelper
{
    /// <summary>
    /// Built once at type initialization. Because MiddleCenter is prepended, the list is never
    /// empty.
    /// </summary>
    public static readonly IReadOnlyList<TraceAxisKind> TraceAxisKindsWithoutByStructure = GetTraceAxisKinds();

    public static bool TryGetIntersectedAxisKind(
        in ConnectionPointParameters first,
        in ConnectionPointParameters second,
        out TraceAxisKind intersectedTraceAxisKind, out Position3D secondAxisPosition)
    {
        Guard.ThrowIf.Argument.IsStructNotInitialized(first.IsInitialized);
        Guard.ThrowIf.Argument.IsStructNotInitialized(second.IsInitialized);

        intersectedTraceAxisKind = default;
        secondAxisPosition = default;

        foreach (var traceAxisKind in TraceAxisKindsWithoutByStructure)
        {
            Position3D firstAxisPosition = first.GetTraceAxisPosition(traceAxisKind);

            // secondAxisPosition is overwritten on every try, so on a false return it holds the
            // position from the last kind tried, not default.
            secondAxisPosition = GetSecondAxisPosition(first, second, firstAxisPosition);

            if (PlaneGeometryHelper.AreLinesIntersectOrCoincide(firstAxisPosition, first.Direction, secondAxisPosition,
                    second.Direction))
            {
                intersectedTraceAxisKind = traceAxisKind;

                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// The remaining kinds keep their enum order.
    /// </summary>
    private static IReadOnlyList<TraceAxisKind> GetTraceAxisKinds() =>
        Enum.GetValues(typeof(TraceAxisKind))
            .Cast<TraceAxisKind>()
            .Where(axis => axis != TraceAxisKind.MiddleCenter && axis != TraceAxisKind.ByStructureAxis)
            .Prepend(TraceAxisKind.MiddleCenter)
            .ToList();
}
