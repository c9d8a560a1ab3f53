using System.Collections.Generic;
using Galmeria.ExpressionEvaluator.CommonFunctions.Resources;
using Galmeria.Geometry.Axes;
using Galmeria.ModelsRepository.BasicData;
using Guard;
using Galmeria.Common.InternationalSystemOfUnits;
using Galmeria.Common.ValueObjects.Common;

namespace Galmeria.ExpressionEvaluator.CommonFunctions;

/// <summary>
/// Function for calculating position on axis
/// </summary>
[CustomFunction]
public sealed class PositionOnAxisFunction : 
    ICustomFunction<TraceSegmentInterpolation, IReadOnlyList<Position3D>, Meter, TransformationMatrix>
{
    /// <summary>
    /// Name of function
    /// </summary>
    public string Name => "PositionOnAxis";

    /// <summary>
    /// Description of function
    /// </summary>
    public string Description => Strings.PositionOnAxisDescription;

    /// <summary>
    /// Calculate position on axis
    /// </summary>
    /// <param name="evaluationContext">Evaluation context</param>
    /// <param name="traceSegmentInterpolation">Trace segment interpolation type</param>
    /// <param name="interpolationPoints">Trace interval points</param>
    /// <param name="offset">Offset form the trace beginning</param>
    /// <returns>Transformation matrix</returns>
    public TransformationMatrix Evaluate(ExpressionEvaluationContext evaluationContext,
        TraceSegmentInterpolation traceSegmentInterpolation, 
        IReadOnlyList<Position3D> interpolationPoints, 
        Meter offset)
    {
        // Only the point list is null-checked; the interpolation type and offset are passed
        // straight to the helper.
        Guard.ThrowIf.Argument.IsNull(interpolationPoints, nameof(interpolationPoints));

        // The result is a full transformation at the offset along the trace, not just a point, so
        // callers can also read its orientation.
        return PositionOnAxisHelper.CalculateTransformation(traceSegmentInterpolation, interpolationPoints, offset);
    }
}
