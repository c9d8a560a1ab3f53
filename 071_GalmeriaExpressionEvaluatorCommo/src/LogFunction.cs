namespace Galmeria.ExpressionEvaluator.CommonFunctions;

using Galmeria.ExpressionEvaluator.CommonFunctions.Resources;

/// <summary>
/// Returns the logarithm to base 10, so 100 gives 2. Zero gives negative infinity and negative
/// values give NaN.
/// </summary>
[CustomFunction]
/// <summary> Represents the function that allows to get logarithm by base 10. </summary>
public sealed class LogFunction : ICustomFunction<double, double>
{
    public string Name => "Log";

    public string Description => Strings.LogFunctionDescription;

    public double Evaluate(ExpressionEvaluationContext evaluationContext, double value) => Math.Log10(value);
}
