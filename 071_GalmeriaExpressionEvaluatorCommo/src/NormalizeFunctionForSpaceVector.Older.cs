using Galmeria.ExpressionEvaluator.CommonFunctions.Resources;
using Galmeria.Common.ValueObjects.Common;

namespace Galmeria.ExpressionEvaluator.CommonFunctions;

/// <summary>
/// Function for normalizing vector
/// </summary>
[CustomFunction]
public sealed class NormalizeFunctionForSpaceVector : ICustomFunction<SpaceVector, Vector3>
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
    /// Normalize vector
    /// </summary>
    /// <param name="evaluationContext">Evaluation context</param>
    /// <param name="target">Target vector</param>
    /// <returns>Normalized vector</returns>
    public Vector3 Evaluate(ExpressionEvaluationContext evaluationContext, SpaceVector target)
    {
        // A SpaceVector is turned into a plain unit Vector3 here, so the result is a direction
        // only.
        return target.Normalize();
    }
}
