using Galmeria.ExpressionEvaluator.CommonFunctions.Resources;
using Guard;
using Galmeria.Common.ValueObjects.Common;

namespace Galmeria.ExpressionEvaluator.CommonFunctions;

/// <summary>
/// Function for retrieving a translation from transformation
/// </summary>
[CustomFunction]
public sealed class GetTranslationFunction : ICustomFunction<TransformationMatrix, Position3D>
{
    /// <summary>
    /// Name of function
    /// </summary>
    public string Name => "GetTranslation";

    /// <summary>
    /// Description of function
    /// </summary>
    public string Description => Strings.GetTranslationDescription;

    /// <summary>
    /// Retrieves translation from transformation
    /// </summary>
    /// <param name="evaluationContext">Evaluation context</param>
    /// <param name="transformation">Target transformation</param>
    /// <returns>3D translation point</returns>
    public Position3D Evaluate(
        ExpressionEvaluationContext evaluationContext,
        TransformationMatrix transformation)
    {
        // A null transformation throws here rather than when the translation is read.
        Guard.ThrowIf.Argument.IsNull(transformation, nameof(transformation));

        // Only the translation part is returned; rotation and axes are dropped.
        return transformation.Translation;
    }
}
