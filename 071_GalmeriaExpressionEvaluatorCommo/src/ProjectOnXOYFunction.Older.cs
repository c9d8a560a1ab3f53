using Galmeria.ExpressionEvaluator.CommonFunctions.Resources;
using Guard;
using Galmeria.Common.ValueObjects.Common;

namespace Galmeria.ExpressionEvaluator.CommonFunctions;

/// <summary>
/// Function for projection transformation on XOY plane
/// </summary>
[CustomFunction]
public sealed class ProjectOnXOYFunction : ICustomFunction<TransformationMatrix, Position2D>
{
    /// <summary>
    /// Name of function
    /// </summary>
    public string Name => "ProjectOnXOY";

    /// <summary>
    /// Description of function
    /// </summary>
    public string Description => Strings.ProjectOnXOYDescription;

    /// <summary>
    /// Projection transformation on XOY plane
    /// </summary>
    /// <param name="evaluationContext">Evaluation context</param>
    /// <param name="matrix">Target transformation matrix</param>
    /// <returns>2D point position</returns>
    public Position2D Evaluate(ExpressionEvaluationContext evaluationContext, TransformationMatrix matrix)
    {
        // A null matrix throws here before its translation is read.
        Guard.ThrowIf.Argument.IsNull(matrix, nameof(matrix));

        // Only the X and Y of the translation are kept; Z and the rotation are dropped.
        return new Position2D(matrix.Translation.X, matrix.Translation.Y);
    }
}
