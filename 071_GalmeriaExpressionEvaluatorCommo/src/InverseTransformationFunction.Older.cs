using Galmeria.ExpressionEvaluator.CommonFunctions.Resources;
using Guard;
using Galmeria.Common.ValueObjects.Common;

namespace Galmeria.ExpressionEvaluator.CommonFunctions;

/// <summary>
/// Function for inverse transformation
/// </summary>
[CustomFunction]
public sealed class InverseTransformationFunction :
    ICustomFunction<TransformationMatrix, TransformationMatrix>
{
    /// <summary>
    /// Name of function
    /// </summary>
    public string Name => "InverseTransformation";

    /// <summary>
    /// Description of function
    /// </summary>
    public string Description => Strings.InverseTransformationDescription;

    /// <summary>
    /// Inverse transformation
    /// </summary>
    /// <param name="evaluationContext">Evaluation context</param>
    /// <param name="value">Target matrix</param>
    /// <returns>Inverted transformation</returns>
    public TransformationMatrix Evaluate(
        ExpressionEvaluationContext evaluationContext,
        TransformationMatrix value)
    {
        // A null matrix throws here rather than inside Inverse.
        Guard.ThrowIf.Argument.IsNull(value, nameof(value));

        // Inverse computes the reverse transformation; this function adds no checks of its own.
        return value.Inverse();
    }
}
