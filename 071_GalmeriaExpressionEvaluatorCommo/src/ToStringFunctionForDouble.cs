namespace Galmeria.ExpressionEvaluator.CommonFunctions;

/// <summary>
/// See description in the <see cref="ToStringDescription"/> property
/// </summary>
[CustomFunction]
public sealed class ToStringFunctionForDouble : ICustomFunction<double, string>
{
	/// <inheritdoc />
	public string Name => "ToString";

	/// <inheritdoc />
	public string Description => Resources.Strings.ToStringDescription;

	/// <inheritdoc />
	public string Evaluate(ExpressionEvaluationContext evaluationContext, double value)
	{
		// At most three decimals are kept and zero is never signed, e.g. 2.0 becomes "2" and
		// -0.0004 becomes "0".
		return value.ToString("0.###;-0.###;0");
	}
}
