/*
 * Registers a custom function named LevelElevationMark that returns, in meters, the Z translation
 * of a level's transformation matrix as that level's elevation mark.
 */
using Galmeria.Common.InternationalSystemOfUnits;
using Galmeria.Common.ValueObjects.Common;
using Galmeria.ExpressionEvaluator.CommonFunctions.Resources;

namespace Galmeria.ExpressionEvaluator.CommonFunctions;

/// <summary>
/// Функция, вычисляющая отметку уровня.
/// </summary>
[CustomFunction]
public sealed class CalculateLevelElevationMarkFunction
    : ICustomFunction<TransformationMatrix, Meter>
{
    /// <inheritdoc/>
    public string Name
    {
        get => "LevelElevationMark";
    }

    /// <inheritdoc/>
    public string Description
    {
        get => Strings.CalculateLevelElevationMarkDescription;
    }

    /// <inheritdoc/>
    public Meter Evaluate(ExpressionEvaluationContext evaluationContext, TransformationMatrix instanceTransformationMatrix)
    {
        Guard.ThrowIf.Argument.IsNull(instanceTransformationMatrix);
        // Only the translation's Z is read, so a level at Z 4.5 has mark 4.5, and levels below the
        // origin give negative marks.
        return instanceTransformationMatrix.Translation.Z;
    }
}
