/*
 * Provides the expression function "Degree". It takes a plain number of degrees and returns it as
 * a Radian built by ValueObjectsAccess.Radian.FromDegree, so angles can be written in degrees.
 */
namespace Galmeria.ExpressionEvaluator.CommonFunctions;

using Galmeria.Common.InternationalSystemOfUnits.Access;
using Galmeria.ExpressionEvaluator.CommonFunctions.Resources;
using Galmeria.Common.InternationalSystemOfUnits;

/// <summary> Represents the angle in radians. </summary>
[CustomFunction]
public sealed class DegreeFunction : ICustomFunction<double, Radian>
{
    public string Name => "Degree";

    public string Description => Strings.DegreeDescription;

    public Radian Evaluate(ExpressionEvaluationContext evaluationContext, double value) => ValueObjectsAccess.Radian.FromDegree(value);
}
