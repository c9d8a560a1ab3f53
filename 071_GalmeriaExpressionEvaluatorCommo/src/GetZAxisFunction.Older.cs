using Galmeria.ExpressionEvaluator.CommonFunctions.Resources;
using Guard;
using Galmeria.Common.ValueObjects.Common;

namespace Galmeria.ExpressionEvaluator.CommonFunctions;

/// <summary>
/// Function for retrieving Z axis from transformation
/// </summary>
[CustomFunction]
public sealed class GetZAxisFunction : ICustomFunction<TransformationMatrix, Vector3>
{
    /// <summary>
    /// Name of function
    /// </summary>
    public string Name => "GetZAxis";

    /// <summary>
    /// Description of function
    /// </summary>
    public string Description => Strings.GetZAxisDescription;

    /// <summary>
    /// Retrieves Z axis from transformation
    /// </summary>
    /// <param name="evaluationContext">Evaluation context</param>
    /// <param name="target">Target transformation</param>
    /// <returns>Z axis</returns>
    public Vector3 Evaluate(
        ExpressionEvaluationContext evaluationContext,
        TransformationMatrix target)
    {
        // A null transformation throws here rather than inside the ZAxis call.
        Guard.ThrowIf.Argument.IsNull(target, nameof(target));

        // Only the Z axis direction is returned; the translation is ignored.
        return target.ZAxis();
    }
}
