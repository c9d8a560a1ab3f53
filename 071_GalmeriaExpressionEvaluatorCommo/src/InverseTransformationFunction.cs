/*
 * Provides the expression function "InverseTransformation". It returns the inverse of a
 * TransformationMatrix through Inverse, which undoes the original transformation, for example to
 * map points back into a connection point's local frame.
 */
namespace Galmeria.ExpressionEvaluator.CommonFunctions;

using Galmeria.Common.ValueObjects.Common;
using Galmeria.ExpressionEvaluator.CommonFunctions.Resources;

/// <summary> Represents the function that allows to get inverse transformation. </summary>
[CustomFunction]
public sealed class InverseTransformationFunction : ICustomFunction<TransformationMatrix, TransformationMatrix>
{
    public string Name => "InverseTransformation";
    public string Description => Strings.InverseTransformationDescription;

    public TransformationMatrix Evaluate(ExpressionEvaluationContext evaluationContext, TransformationMatrix value)
    {
        Guard.ThrowIf.Argument.IsNull(value);

        return value.Inverse();
    }
}
