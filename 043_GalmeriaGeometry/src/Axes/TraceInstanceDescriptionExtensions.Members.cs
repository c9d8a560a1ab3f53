using Galmeria.Common.InternationalSystemOfUnits.Access;

namespace Galmeria.Geometry.Axes;

public static partial class TraceInstanceDescriptionExtensions
{
    /// <summary>
    /// Whether the trace's axis runs through the centres of its connection points (the middle-centre axis).
    /// </summary>
    public static bool HasMiddleCenterAxis(this TraceGeometry traceGeometry)
    {
        Guard.ThrowIf.Argument.IsNull(traceGeometry);

        return traceGeometry.BeginAxis.Equals(traceGeometry.BeginConnectionPoint.Position, Meter.Epsilon)
               && traceGeometry.EndAxis.Equals(traceGeometry.EndConnectionPoint.Position, Meter.Epsilon);
    }

    /// <summary>
    /// Moves the trace rigidly so that its begin axis point lands on <paramref name="axisPosition"/> and its begin
    /// connection point looks along <paramref name="direction"/>.
    /// </summary>
    public static TraceGeometry RelocateByAxisPosition(TraceGeometry traceGeometry, in Position3D axisPosition, in Vector3 direction)
    {
        Guard.ThrowIf.Argument.IsNull(traceGeometry);

        var beginMatrix = traceGeometry.BeginConnectionPoint.Matrix;
        var beginAxisFrame = new TransformationMatrixStruct(traceGeometry.BeginAxis, beginMatrix.XAxis(), beginMatrix.YAxis(), beginMatrix.ZAxis());
        var targetFrame = beginAxisFrame.GetNormalAlignedTransformation(direction).WithTranslation(axisPosition);
        var relocation = targetFrame * beginAxisFrame.Inverse();

        return new TraceGeometry(
            traceGeometry.BeginAxis * relocation,
            traceGeometry.EndAxis * relocation,
            traceGeometry.BeginConnectionPoint.Transform(relocation),
            traceGeometry.EndConnectionPoint.Transform(relocation),
            traceGeometry.SurfaceWidth,
            traceGeometry.SurfaceHeight);
    }
}
