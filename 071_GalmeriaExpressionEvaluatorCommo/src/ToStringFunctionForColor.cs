using Galmeria.CommonValueObjects;

namespace Galmeria.ExpressionEvaluator.CommonFunctions;

/// <summary>
/// See description in the <see cref="ToStringDescription"/> property
/// </summary>
[CustomFunction]
public sealed class ToStringFunctionForColor : ICustomFunction<Color, string>
{
	/// <inheritdoc />
	public string Name => "ToString";

	/// <inheritdoc />
	public string Description => Resources.Strings.ToStringDescription;

	/// <inheritdoc />
	public string Evaluate(ExpressionEvaluationContext evaluationContext, Color value)
	{
		Guard.ThrowIf.Argument.IsNull(value);

		// The colour layout is defined by the helper, so every colour is formatted the same way.
		return ToStringHelper.GetStringFromColor(value);
	}
}
