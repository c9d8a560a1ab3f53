/*
 * Extension helpers that answer geometric questions about a trace description through its
 * TraceGeometry. Axis-position lookup matches a connection point against the begin and end
 * connection points, and otherwise projects it onto the begin–end axis line. The connection point
 * helper re-orients a point lying on the trace. The surface queries build TraceParameters from the
 * geometry and delegate to PositionOnTraceSurfaceHelper.
 */
using Galmeria.Common.InternationalSystemOfUnits.Access;

namespace Galmeria.Geometry.Axes;

public static partial class TraceInstanceDescriptionExtensions
{
    public static Position3D? GetStructureAxisPosition(this TraceInstanceDescription traceDescription,
        in ConnectionPointParameters targetConnection)
    {
        Guard.ThrowIf.Argument.IsNull(traceDescription);
        Guard.ThrowIf.Argument.IsStructNotInitialized(targetConnection.IsInitialized);

        // Nested traces are excluded before any geometry is read.
        if (traceDescription.NestedTrace)
        {
            return null;
        }

        TraceGeometry traceGeometry = traceDescription.Geometry;
        Position3D targetPoint = targetConnection.Position;
        Position3D beginPoint = traceGeometry.BeginConnectionPoint.Position;

        // The endpoint matches are checked before the segment test, so a point at either end
        // returns the stored axis end exactly instead of a projected one.
        if (targetPoint.Equals(ref beginPoint, Meter.Epsilon))
        {
            return traceGeometry.BeginAxis;
        }

        Position3D endPoint = traceGeometry.EndConnectionPoint.Position;

        if (targetPoint.Equals(ref endPoint, Meter.Epsilon))
        {
            return traceGeometry.EndAxis;
        }

        if (targetPoint.IsOnSegmentLine(traceGeometry.BeginConnectionPoint.Position, traceGeometry.EndConnectionPoint.Position))
        {
            // A point between the connection points is mapped by nearest-point projection onto the
            // line through BeginAxis and EndAxis.
            return targetPoint.NearestPointAtLine(traceGeometry.BeginAxis, traceGeometry.EndAxis);
        }

        return null;
    }

    public static ConnectionPointParameters GetConnectionPointToFindTraceAxisPosition(
        this TraceInstanceDescription traceDescription, in ConnectionPointParameters targetConnectionPoint)
    {
        Guard.ThrowIf.Argument.IsNull(traceDescription);
        Guard.ThrowIf.Argument.IsStructNotInitialized(targetConnectionPoint.IsInitialized);

        TraceGeometry traceGeometry = traceDescription.Geometry;
        Position3D targetPoint = targetConnectionPoint.Position;

        bool isOnSegmentLine = targetPoint.IsOnSegmentLine(traceGeometry.BeginConnectionPoint.Position,
            traceGeometry.EndConnectionPoint.Position);

        // A point on the trace gets the begin connection point's X, Y and Z axes placed at its own
        // position, while profile, width, height and slot count come from the target. Unlike
        // GetStructureAxisPosition, this method does not filter out nested traces.
        if (isOnSegmentLine)
        {
            Vector3 beginAxisXAxis = traceGeometry.BeginConnectionPoint.Matrix.XAxis();
            Vector3 beginAxisYAxis = traceGeometry.BeginConnectionPoint.Matrix.YAxis();
            Vector3 beginAxisZAxis = traceGeometry.BeginConnectionPoint.Matrix.ZAxis();

            return new ConnectionPointParameters(
                new TransformationMatrix(ref targetPoint, ref beginAxisXAxis, ref beginAxisYAxis, ref beginAxisZAxis),
                targetConnectionPoint.Profile,
                targetConnectionPoint.Width,
                targetConnectionPoint.Height,
                targetConnectionPoint.AlignmentSlotCount);
        }

        return targetConnectionPoint;
    }

    public static bool ContainsPointOnSurface(this TraceInstanceDescription traceDescription,
        in Position3D targetPoint)
    {
        Guard.ThrowIf.Argument.IsNull(traceDescription);

        // TraceParameters is rebuilt on every call, so repeated queries repeat the construction.
        var traceParameters = TraceParameters.CreateFromProductDescription(traceDescription.Geometry);

        return PositionOnTraceSurfaceHelper.ContainsPointOnSurface(in traceParameters, in targetPoint);
    }

    public static bool TryGetNormalAtSurfacePoint(this TraceInstanceDescription traceDescription,
        in Position3D surfacePoint, out Vector3 normal)
    {
        Guard.ThrowIf.Argument.IsNull(traceDescription);

        var traceParameters = TraceParameters.CreateFromProductDescription(traceDescription.Geometry);
        
        return PositionOnTraceSurfaceHelper.TryGetNormalAtSurfacePoint(in traceParameters, in surfacePoint,
            out normal);
    }
}
