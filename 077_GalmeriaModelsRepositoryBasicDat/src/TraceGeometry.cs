/*
 * Holds a trace's two axis end points and its two connection points, with the cross-section size
 * defaulting to the begin connection's width and height. Axis length is measured between the axis
 * points, and trace length between the connection point positions. The nearest-point lookup
 * compares the target with the axis ends but returns the matching connection point.
 */
using System.Diagnostics.CodeAnalysis;

using JetBrains.Annotations;

using Guard;
using Galmeria.Common.ValueObjects.Common;

namespace Galmeria.ModelsRepository.BasicData;

public sealed class TraceGeometry
{
    public TraceGeometry(
        Position3D beginAxis,
        Position3D endAxis,
        in ConnectionPointParameters beginConnectionPoint,
        in ConnectionPointParameters endConnectionPoint,
        Length? surfaceWidth = null,
        Length? surfaceHeight = null)
    {
        // Both connection points arrive by in reference and must be initialized; a default value
        // is rejected before any property is set.
        ThrowIf.Argument.IsStructNotInitialized(beginConnectionPoint.IsInitialized);
        ThrowIf.Argument.IsStructNotInitialized(endConnectionPoint.IsInitialized);
        BeginAxis = beginAxis;
        EndAxis = endAxis;
        BeginConnectionPoint = beginConnectionPoint;
        EndConnectionPoint = endConnectionPoint;
        // An explicit size wins; for example, a null surfaceWidth with a begin width of 0.3 m
        // gives 0.3 m. The end connection's size is never used here.
        SurfaceWidth = surfaceWidth ?? beginConnectionPoint.Width;
        SurfaceHeight = surfaceHeight ?? beginConnectionPoint.Height;
    }

    [UsedImplicitly]
    public ConnectionPointParameters BeginConnectionPoint { get; }

    [UsedImplicitly]
    public ConnectionPointParameters EndConnectionPoint { get; }

    public Position3D BeginAxis { get; }

    public Position3D EndAxis { get; }

    public Length SurfaceWidth { get; }

    public Length SurfaceHeight { get; }

    public Distance GetAxisLength()
    {
        return BeginAxis.DistanceTo(EndAxis);
    }

    public Distance GetTraceLength()
    {
        return BeginConnectionPoint.Position.DistanceTo(EndConnectionPoint.Position);
    }

    public ConnectionPointParameters GetNearestConnectionPoint(Position3D targetPosition)
    {
        Distance distanceBegin = BeginAxis.DistanceTo(targetPosition);
        Distance distanceEnd = EndAxis.DistanceTo(targetPosition);
        // The begin point is returned only when LessThan holds under Distance.Epsilon, so equal
        // distances return EndConnectionPoint.
        return distanceBegin.LessThan(distanceEnd, Distance.Epsilon)
            ? BeginConnectionPoint
            : EndConnectionPoint;
    }
}
