using Galmeria.ExpressionEvaluator.CommonFunctions.Resources;
using Galmeria.Common.ValueObjects.Common;

namespace Galmeria.ExpressionEvaluator.CommonFunctions;

/// <summary>
/// Function for normalizing vector3
/// </summary>
[CustomFunction]
public sealed class NormalizeFunctionForVector3 : ICustomFunction<Vector3, Vector3>
{
    /// <summary>
    /// Name of function
    /// </summary>
    public string Name => "Normalize";

    /// <summary>
    /// Description of function
    /// </summary>
    public string Description => Strings.NormalizeDescription;

    /// <summary>
    /// Normalize Vector3
    /// </summary>
    /// <param name="evaluationContext">Evaluation context</param>
    /// <param name="target">Target vector</param>
    /// <returns>Normalized vector</returns>
    public Vector3 Evaluate(ExpressionEvaluationContext evaluationContext, Vector3 target)
    {
        // The result points the same way as the input, with unit length.
        return target.Normalize();
    }
}
