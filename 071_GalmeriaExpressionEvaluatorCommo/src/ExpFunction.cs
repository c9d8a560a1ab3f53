/*
 * Provides the expression function "Exp", which returns e raised to the argument through Math.Exp.
 * Large inputs overflow to positive infinity, and very negative inputs approach zero.
 */
namespace Galmeria.ExpressionEvaluator.CommonFunctions;

using Galmeria.Common.InternationalSystemOfUnits;
using Galmeria.ExpressionEvaluator.CommonFunctions.Resources;

[CustomFunction]
/// <summary> Represents the mathematical exponential function. </summary>
public sealed class ExpFunction : ICustomFunction<double, double>
{
    public string Name => "Exp";

    public string Description => Strings.ExpFunctionDescription;

    public double Evaluate(ExpressionEvaluationContext evaluationContext, double value) => Math.Exp(value);
}
