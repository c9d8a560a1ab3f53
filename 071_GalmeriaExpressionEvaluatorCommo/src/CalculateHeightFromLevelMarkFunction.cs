/*
 * Registers a custom function named HeightFromLevelMark that returns, in meters, how high an
 * instance sits relative to a level by subtracting the level matrix's Z translation from the
 * instance matrix's Z translation.
 */
using Galmeria.Common.InternationalSystemOfUnits;
using Galmeria.Common.ValueObjects.Common;
using Galmeria.ExpressionEvaluator.CommonFunctions.Resources;

namespace Galmeria.ExpressionEvaluator.CommonFunctions;

/// <summary>
/// Функция, вычисляющая отметку глубины относительно уровня.
/// </summary>
[CustomFunction]
public sealed class CalculateHeightFromLevelMarkFunction
    : ICustomFunction<TransformationMatrix, TransformationMatrix, Meter>
{
    /// <inheritdoc/>
    public string Name
    {
        get => "HeightFromLevelMark";
    }

    /// <inheritdoc/>
    public string Description
    {
        get => Strings.HeightFromLevelMarkDescription;
    }

    /// <inheritdoc/>
    public Meter Evaluate(
        ExpressionEvaluationContext evaluationContext,
        TransformationMatrix instanceTransformationMatrix,
        TransformationMatrix levelTransformationMatrix)
    {
        Guard.ThrowIf.Argument.IsNull(instanceTransformationMatrix);
        Guard.ThrowIf.Argument.IsNull(levelTransformationMatrix);
        // Only the translation parts are compared, so rotation and scale do not affect the result;
        // for an instance at Z 3.2 and a level at Z 1.0 the result is 2.2, and an instance below
        // its level gives a negative value.
        return instanceTransformationMatrix.Translation.Z - levelTransformationMatrix.Translation.Z;
    }
}
