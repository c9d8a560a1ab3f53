/*
 * Provides the expression function "Minimum", which returns the smaller of two Meter values. The
 * comparison is LessThan with Meter.Zero as its second argument.
 */
namespace Galmeria.ExpressionEvaluator.CommonFunctions;

using Galmeria.Common.InternationalSystemOfUnits;
using Galmeria.ExpressionEvaluator.CommonFunctions.Resources;

[CustomFunction]
public sealed class MinimumFunction : ICustomFunction<Meter, Meter, Meter>
{
    public string Name => "Minimum";

    public string Description => Strings.MinimumDescription;

    /// <summary>
    /// When neither is less, as with equal values, arg2 is returned.
    /// </summary>
    public Meter Evaluate(ExpressionEvaluationContext evaluationContext, Meter arg1, Meter arg2) =>
        arg1.LessThan(arg2, Meter.Zero) ? arg1 : arg2;
}
