/*
 * Describes how a joint element connects to a trace: the trace's identifier, the connection point
 * itself, a second point used to locate the trace axis, the distances toward the trace's begin and
 * end, an optional explicit axis position and whether the connection can move. Instances are
 * immutable. AlignOrientationOfConnectionToFindTraceAxis returns a new instance in which only the
 * axis-finding point differs.
 */
using Galmeria.ModelsRepository.DataProvider;
using Guard;
using Galmeria.Common.ValueObjects.Common;


namespace Galmeria.ModelsRepository.BasicData;

public sealed class ConnectionForJointElement
{
    private readonly ConnectionPointParameters _connectionPointToFindTraceAxis;

    /// <summary>
    /// Short form: the connection point doubles as the axis-finding point, both distances are zero,
    /// there is no axis position and the connection is not movable, so IsIncutPoint is false.
    /// </summary>
    public ConnectionForJointElement(ProductInstanceId traceId, in ConnectionPointParameters connectionPoint)
        : this(traceId,
            in connectionPoint,
            in connectionPoint,
            Distance.Zero,
            Distance.Zero,
            null,
            false)
    {
        Guard.ThrowIf.Argument.IsStructNotInitialized(connectionPoint.IsInitialized, nameof(connectionPoint));
    }

    public ConnectionForJointElement(ProductInstanceId traceId,
                                     in ConnectionPointParameters connectionPoint,
                                     in ConnectionPointParameters connectionPointToFindTraceAxis,
                                     Distance distanceToBeginTrace,
                                     Distance distanceToEndTrace,
                                     Position3D? axisPosition,
                                     bool movableConnection)
    {
        ThrowIf.Argument.IsStructNotInitialized(connectionPoint.IsInitialized, nameof(connectionPoint));
        ThrowIf.Argument.IsStructNotInitialized(connectionPointToFindTraceAxis.IsInitialized, nameof(connectionPointToFindTraceAxis));

        _connectionPointToFindTraceAxis = connectionPointToFindTraceAxis;

        TraceId = traceId;
        ConnectionPoint = connectionPoint;
        DistanceToBeginTrace = distanceToBeginTrace;
        DistanceToEndTrace = distanceToEndTrace;
        AxisPosition = axisPosition;
        MovableConnection = movableConnection;
    }


    public ProductInstanceId TraceId { get; }

    public Position3D? AxisPosition { get; }

    public ConnectionPointParameters ConnectionPoint { get; }

    public Distance DistanceToBeginTrace { get; }

    public Distance DistanceToEndTrace { get; }

    public bool MovableConnection { get; }

    public Distance MovableTraceLength => DistanceToBeginTrace + DistanceToEndTrace;


    /// <summary>
    /// True only for a movable connection whose begin and end distances are both non-zero within
    /// Distance.Epsilon.
    /// </summary>
    public bool IsIncutPoint()
    {
        return MovableConnection &&
               !DistanceToBeginTrace.Equals(Distance.Zero, Distance.Epsilon) &&
               !DistanceToEndTrace.Equals(Distance.Zero, Distance.Epsilon);
    }

    /// <summary>
    /// Prefers the begin distance and falls back to the end distance only when the begin distance
    /// is zero within epsilon; begin 0 and end 300 give 300, while begin 120 and end 300 give 120.
    /// </summary>
    public Distance GetMaxPossibleTraceOffsetForInsertingElement()
    {
        return !DistanceToBeginTrace.Equals(Distance.Zero, Distance.Epsilon)
                   ? DistanceToBeginTrace
                   : DistanceToEndTrace;
    }

    public Position3D GetTraceAxisPosition(TraceAxisKind traceAxisKind)
    {
        // The structure-axis kind needs the stored axis position, which must have been supplied;
        // every other kind is resolved by the axis-finding point.
        if (traceAxisKind == TraceAxisKind.ByStructureAxis)
        {
            ThrowIf.Field.IsNull(AxisPosition, nameof(AxisPosition));
            return AxisPosition.Value;
        }

        return _connectionPointToFindTraceAxis.GetTraceAxisPosition(traceAxisKind);
    }

    internal ConnectionForJointElement AlignOrientationOfConnectionToFindTraceAxis(ConnectionForJointElement referenceConnection)
    {
        ThrowIf.Argument.IsNull(referenceConnection, nameof(referenceConnection));

        var connectionPointToFindTraceAxis = _connectionPointToFindTraceAxis;
        var referenceConnectionPointToFindTraceAxis = referenceConnection._connectionPointToFindTraceAxis;

        // When both connections relate their two points the same way, both codirectional or both
        // not, this connection's axis-finding point is first flipped in Z around Y and then
        // aligned to the reference's axis-finding point.
        if (referenceConnection.AreConnectionsCodirectional() == AreConnectionsCodirectional())
        {
            connectionPointToFindTraceAxis = _connectionPointToFindTraceAxis.RevertZDirectionAroundY();
        }

        return new ConnectionForJointElement(TraceId, ConnectionPoint,
            connectionPointToFindTraceAxis.AlignOrientationByOtherConnection(referenceConnectionPointToFindTraceAxis),
            DistanceToBeginTrace, DistanceToEndTrace, AxisPosition, MovableConnection);
    }

    private bool AreConnectionsCodirectional()
    {
        return _connectionPointToFindTraceAxis.Direction.IsCodirectional(ConnectionPoint.Direction);
    }
}
