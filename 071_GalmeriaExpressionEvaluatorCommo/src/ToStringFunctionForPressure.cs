/*
 * Formats a pressure in the given unit, pa according to its description. Unit checks and number
 * formatting are left to ToStringHelper.GetStringFromPressure.
 */
using Galmeria.Common.ValueObjects.Common;

namespace Galmeria.ExpressionEvaluator.CommonFunctions;

/// <summary>
/// See description in the <see cref="ToStringDescription"/> property
/// </summary>
[CustomFunction]
public sealed class ToStringFunctionForPressure : ICustomFunction<Pressure, string, string>
{
	/// <inheritdoc />
	public string Name => "ToString";

	/// <inheritdoc />
	public string Description => Resources.Strings.ToStringWithParameterDescription("pa");

	/// <inheritdoc />
	public string Evaluate(ExpressionEvaluationContext evaluationContext, Pressure value, string dimension)
	{
		// Only the unit string is null-checked before the call is delegated.
		Guard.ThrowIf.Argument.IsNull(dimension);

		return ToStringHelper.GetStringFromPressure(value, dimension);
	}
}
