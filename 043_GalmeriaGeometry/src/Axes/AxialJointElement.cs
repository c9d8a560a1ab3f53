/*
 * Pairs a joint element with axis positions at its From and To ends and the point where the two
 * axis lines meet. Objects are made only through TryCreate. It reverses each end's direction and
 * checks that the two lines intersect or coincide. It then takes the from position as the meeting
 * point for parallel directions, or the single ray intersection otherwise. When connection data is
 * given, it checks the from-side trace length against the joint element. GetFromAxisLength
 * measures from the from position to that stored meeting point.
 */
using System.Diagnostics.CodeAnalysis;
using Galmeria.Common.ValueObjects.Common;
using Galmeria.ModelsRepository.BasicData;

namespace Galmeria.Geometry.Axes;

public sealed class AxialJointElement
{
    /// <summary>
    /// Private, so every instance has passed the checks in TryCreate.
    /// </summary>
    private AxialJointElement(JointElement jointElement, Position3D fromTraceAxisPosition,
        Position3D toTraceAxisPosition, Position3D traceAxesIntersection)
    {
        JointElement = jointElement;
        FromTraceAxisPosition = fromTraceAxisPosition;
        ToTraceAxisPosition = toTraceAxisPosition;
        TraceAxesIntersection = traceAxesIntersection;
    }

    public JointElement JointElement { get; }

    /// <summary>
    /// Axe position at <see cref="JointElement.From"/> point
    /// </summary>
    public Position3D FromTraceAxisPosition { get; }

    /// <summary>
    /// Axe position at <see cref="JointElement.To"/> point
    /// </summary>
    public Position3D ToTraceAxisPosition { get; }

    /// <summary>
    /// Intersection point for axes in <see cref="FromTraceAxisPosition"/> and <see cref="ToTraceAxisPosition"/> points
    /// </summary>
    public Position3D TraceAxesIntersection { get; }

    public Distance GetFromAxisLength()
    {
        var fromTraceAxisPosition = FromTraceAxisPosition;
        var intersection = TraceAxesIntersection;

        return fromTraceAxisPosition.DistanceTo(intersection);
    }

    internal static bool TryCreate(JointElement jointElement, ConnectionForJointElement? connectionForJointElement,
        Position3D fromTraceAxisPosition, Position3D toTraceAxisPosition,
        [NotNullWhen(true)] out AxialJointElement? result)
    {
        // Set first so that each false return leaves result null.
        result = null;

        // Each end direction is negated before the lines through the two trace positions are
        // tested.
        var fromAxisDirectionToJointPoint = -jointElement.From.Direction;
        var toAxisDirectionToJointPoint = -jointElement.To.Direction;

        if (!PlaneGeometryHelper.AreLinesIntersectOrCoincide(fromTraceAxisPosition, fromAxisDirectionToJointPoint,
                toTraceAxisPosition, toAxisDirectionToJointPoint))
        {
            return false;
        }

        const double angleEpsilon = 1e-5;

        Position3D intersection;
        
        // Parallel directions use the from position as the meeting point, so GetFromAxisLength
        // then returns zero.
        if (fromAxisDirectionToJointPoint.IsParallel(toAxisDirectionToJointPoint, angleEpsilon))
        {
            // For two parallel directions PlaneGeometryHelper.TryGetSingleIntersectionPointForTwoRays returns false
            intersection = fromTraceAxisPosition;
        }
        else if (!PlaneGeometryHelper.TryGetSingleIntersectionPointForTwoRays(fromTraceAxisPosition,
                     fromAxisDirectionToJointPoint, toTraceAxisPosition, toAxisDirectionToJointPoint,
                     out intersection))
        {
            return false;
        }

        // A null connection skips the size check entirely. Otherwise the distance from the from
        // position to the meeting point is the length that gets verified.
        if (connectionForJointElement != null &&
            !jointElement.VerifyTraceSizes(fromTraceAxisPosition.DistanceTo(intersection), connectionForJointElement,
                false))
        {
            return false;
        }

        result = new AxialJointElement(jointElement, fromTraceAxisPosition, toTraceAxisPosition, intersection);
        return true;
    }
}
