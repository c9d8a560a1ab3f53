using Galmeria.ExpressionEvaluator.CommonFunctions.Resources;
using Guard;
using Galmeria.Common.ValueObjects.Common;

namespace Galmeria.ExpressionEvaluator.CommonFunctions;

/// <summary>
/// Function for revert transformation z direction around the X axis
/// </summary>
[CustomFunction]
public sealed class RevertZDirectionAroundXFunction : 
    ICustomFunction<TransformationMatrix, TransformationMatrix>
{
    /// <summary>
    /// Name of function
    /// </summary>
    public string Name => "RevertZDirectionAroundX";

    /// <summary>
    /// Description of function
    /// </summary>
    public string Description => Strings.ReverseZDirectionAroundXDescription;

    /// <summary>
    /// Revert transformation z direction around the X axis
    /// </summary>
    /// <param name="evaluationContext">Evaluation context</param>
    /// <param name="value">Target transformation</param>
    /// <returns>Revert transformation</returns>
    public TransformationMatrix Evaluate(
        ExpressionEvaluationContext evaluationContext,
        TransformationMatrix value)
    {
        // A null matrix throws here rather than inside the extension method.
        Guard.ThrowIf.Argument.IsNull(value, nameof(value));

        // A new matrix is returned with Z reversed by rotating around the X axis.
        return value.RevertZDirectionAroundX();
    }
}
