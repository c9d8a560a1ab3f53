/*
 * Provides the expression function "DoubleParse". It turns a string into a double through
 * DoubleUtils.ParseWithInvariantCulture, so the accepted decimal separator does not depend on the
 * current culture.
 */
namespace Galmeria.ExpressionEvaluator.CommonFunctions;

using Galmeria.ExpressionEvaluator.CommonFunctions.Resources;
using Galmeria.Utils;

/// <summary> Represents the double.Parse equal function. </summary>
[CustomFunction]
public sealed class DoubleParseFunction : ICustomFunction<string, double>
{
    public string Name => "DoubleParse";

    public string Description => Strings.DoubleParseDescription;

    public double Evaluate(ExpressionEvaluationContext evaluationContext, string originalString)
    {
        // A null string is rejected here, before parsing.
        Guard.ThrowIf.Argument.IsNull(originalString);
        return DoubleUtils.ParseWithInvariantCulture(originalString);
    }
}
