/*
 * Provides the expression function "GetTranslation". It returns the translation part of a
 * TransformationMatrix as a Position3D, so the result can feed point functions such as Distance or
 * MidPoint.
 */
namespace Galmeria.ExpressionEvaluator.CommonFunctions;

using Galmeria.Common.ValueObjects.Common;
using Galmeria.ExpressionEvaluator.CommonFunctions.Resources;

/// <summary> Represents the function that allows to get transformation translation value. </summary>
[CustomFunction]
public sealed class GetTranslationFunction : ICustomFunction<TransformationMatrix, Position3D>
{
    public string Name => "GetTranslation";
    public string Description => Strings.GetTranslationDescription;

    public Position3D Evaluate(ExpressionEvaluationContext evaluationContext, TransformationMatrix transformation)
    {
        // A null matrix throws here rather than later, inside the property read.
        Guard.ThrowIf.Argument.IsNull(transformation);

        return transformation.Translation;
    }
}
