using Galmeria.Common.InternationalSystemOfUnits;

namespace Galmeria.ExpressionEvaluator.CommonFunctions;

/// <summary>
/// See description in the <see cref="ToStringDescription"/> property
/// </summary>
[CustomFunction]
public sealed class ToStringFunctionForZeroToOneScalar : ICustomFunction<ZeroToOneScalar, string>
{
	/// <inheritdoc />
	public string Name => "ToString";

	/// <inheritdoc />
	public string Description => Resources.Strings.ToStringDescription;

	/// <inheritdoc />
	public string Evaluate(ExpressionEvaluationContext evaluationContext, ZeroToOneScalar value)
	{
		// The value is always between zero and one, so output runs from "0" to "1" with up to
		// three decimals.
		return ((double)value).ToString("0.###;-0.###;0");
	}
}
