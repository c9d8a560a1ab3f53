/*
 * Registers a custom function named AxisLength that returns the Distance along a curve, where the
 * curve is defined by a list of Position3D points and a TraceSegmentInterpolation value, and hands
 * the measurement to CurveLengthCalculator.
 */
using System.Collections.Generic;
using Galmeria.Common.ValueObjects.Common;
using Galmeria.ExpressionEvaluator.CommonFunctions.Resources;
using Galmeria.Geometry;
using Galmeria.ModelsRepository.BasicData;

namespace Galmeria.ExpressionEvaluator.CommonFunctions;

/// <summary>
/// Пользовательская функция, вычисляющая длину оси.
/// </summary>
[CustomFunction]
public sealed class AxisLengthFunction
    : ICustomFunction<TraceSegmentInterpolation, IReadOnlyList<Position3D>, Distance>
{
    /// <inheritdoc/>
    public string Name
    {
        get => "AxisLength";
    }

    /// <inheritdoc/>
    public string Description
    {
        get => Strings.AxisLenghtDescription;
    }

    /// <inheritdoc/>
    public Distance Evaluate(
        ExpressionEvaluationContext evaluationContext,
        TraceSegmentInterpolation traceSegmentInterpolation,
        IReadOnlyList<Position3D> interpolationPoints)
    {
        // Only the point list is checked for null; the interpolation value is passed through as
        // given, and the calculator receives the points first and the interpolation second.
        Guard.ThrowIf.Argument.IsNull(interpolationPoints);
        return CurveLengthCalculator.CalculateLength(interpolationPoints, traceSegmentInterpolation);
    }
}
