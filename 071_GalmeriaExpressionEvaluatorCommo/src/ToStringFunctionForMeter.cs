/*
 * Formats a bare meter quantity as text in a unit chosen by the caller, mm or m according to its
 * description.
 */
using Galmeria.Common.InternationalSystemOfUnits;

namespace Galmeria.ExpressionEvaluator.CommonFunctions;

/// <summary>
/// See description in the <see cref="ToStringDescription"/> property
/// </summary>
[CustomFunction]
public sealed class ToStringFunctionForMeter : ICustomFunction<Meter, string, string>
{
	/// <inheritdoc />
	public string Name => "ToString";

	/// <inheritdoc />
	public string Description => Resources.Strings.ToStringWithParameterDescription("mm, m");

	/// <inheritdoc />
	public string Evaluate(ExpressionEvaluationContext evaluationContext, Meter meter, string dimension)
	{
		Guard.ThrowIf.Argument.IsNull(dimension);

		// ToStringHelper.GetStringFromMeter decides both the valid units and the rounding. The 2D
		// position formatter uses the same helper for each coordinate.
		return ToStringHelper.GetStringFromMeter(meter, dimension);
	}
}
