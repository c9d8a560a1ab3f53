using Galmeria.Common.InternationalSystemOfUnits;

namespace Galmeria.ExpressionEvaluator.CommonFunctions;

/// <summary>
/// See description in the <see cref="ToStringDescription"/> property
/// </summary>
[CustomFunction]
public sealed class ToStringFunctionForPositiveScalar : ICustomFunction<PositiveScalar, string>
{
	/// <inheritdoc />
	public string Name => "ToString";

	/// <inheritdoc />
	public string Description => Resources.Strings.ToStringDescription;

	/// <inheritdoc />
	public string Evaluate(ExpressionEvaluationContext evaluationContext, PositiveScalar value)
	{
		// The value is positive, but rounding can still give "0", e.g. 0.0001.
		return ((double)value).ToString("0.###;-0.###;0");
	}
}
