/*
 * Provides the expression function "Floor". It rounds down toward negative infinity and casts the
 * result to int, so -2.5 gives -3 and 2.9 gives 2.
 */
namespace Galmeria.ExpressionEvaluator.CommonFunctions;

using Galmeria.ExpressionEvaluator.CommonFunctions.Resources;

[CustomFunction]
public sealed class FloorFunction : ICustomFunction<double, int>
{
    public string Name => "Floor";

    public string Description => Strings.FloorDescription;

    public int Evaluate(ExpressionEvaluationContext evaluationContext, double value) =>
        (int)Math.Floor(value);
}
