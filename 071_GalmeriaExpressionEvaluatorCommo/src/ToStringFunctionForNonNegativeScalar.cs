using Galmeria.Common.InternationalSystemOfUnits;

namespace Galmeria.ExpressionEvaluator.CommonFunctions;

/// <summary>
/// See description in the <see cref="ToStringDescription"/> property
/// </summary>
[CustomFunction]
public sealed class ToStringFunctionForNonNegativeScalar : ICustomFunction<NonNegativeScalar, string>
{
	/// <inheritdoc />
	public string Name => "ToString";

	/// <inheritdoc />
	public string Description => Resources.Strings.ToStringDescription;

	/// <inheritdoc />
	public string Evaluate(ExpressionEvaluationContext evaluationContext, NonNegativeScalar value)
	{
		// The scalar is cast to double and formatted with at most three decimals.
		return ((double)value).ToString("0.###;-0.###;0");
	}
}
