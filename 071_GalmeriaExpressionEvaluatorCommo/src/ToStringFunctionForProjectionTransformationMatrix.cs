/*
 * Formats a projection transformation matrix by passing its inner Matrix, with a length unit and
 * an angle unit, to ToStringHelper. All three arguments are checked for null first. The helper
 * alone validates the units and lays out the text, and the Description advertises "m, mm" and
 * "rad, deg".
 */
using Galmeria.CommonValueObjects;
using Galmeria.ExpressionEvaluator.CommonFunctions.Resources;

namespace Galmeria.ExpressionEvaluator.CommonFunctions;

[CustomFunction]
public sealed class ToStringFunctionForProjectionTransformationMatrix : ICustomFunction<ProjectionTransformationMatrix, string, string, string>
{
    public string Name => "ToString";
    public string Description => Strings.ToStringWithTwoParametersDescription("m, mm", "rad, deg");

    public string Evaluate(ExpressionEvaluationContext evaluationContext, ProjectionTransformationMatrix value, string lengthDimension, string angleDimension)
    {
        Guard.ThrowIf.Argument.IsNull(lengthDimension);
        Guard.ThrowIf.Argument.IsNull(value);
        Guard.ThrowIf.Argument.IsNull(angleDimension);

        return ToStringHelper.GetStringFromTransformationMatrix(value.Matrix, lengthDimension, angleDimension);
    }
}
