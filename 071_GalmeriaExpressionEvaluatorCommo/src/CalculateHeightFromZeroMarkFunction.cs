/*
 * Registers a one-argument custom function that returns, in meters, the Z translation of an
 * instance's transformation matrix, which is its height relative to the zero mark.
 */
using Galmeria.Common.InternationalSystemOfUnits;
using Galmeria.Common.ValueObjects.Common;
using Galmeria.ExpressionEvaluator.CommonFunctions.Resources;

namespace Galmeria.ExpressionEvaluator.CommonFunctions;

/// <summary>
/// Функция, вычисляющая отметку глубины относительно нулевой отметки.
/// </summary>
[CustomFunction]
public sealed class CalculateHeightFromZeroMarkFunction
    : ICustomFunction<TransformationMatrix, Meter>
{
    /// <inheritdoc/>
    public string Name
    {
        get => "HeightFromLevelMark";
    }

    /// <inheritdoc/>
    public string Description
    {
        get => Strings.HeightFromZeroMarkDescription;
    }

    /// <inheritdoc/>
    public Meter Evaluate(ExpressionEvaluationContext evaluationContext, TransformationMatrix instanceTransformationMatrix)
    {
        Guard.ThrowIf.Argument.IsNull(instanceTransformationMatrix);
        // Rotation and scale are ignored. For example, a matrix translated to Z -1.5 yields -1.5.
        return instanceTransformationMatrix.Translation.Z;
    }
}
